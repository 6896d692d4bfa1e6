/*
 * Shows a wizard step that lists a bucket's regular and streaming distributions in one grid and
 * exposes the selected one. Init fills a DataTable once, binds it, selects the first row and
 * raises a step change. Later user selection changes raise it again so the wizard can recheck
 * IsValid.
 */
using System;
using System.Data;
using System.Drawing;
using TorbeRo.S3Client.CloudFront;

namespace TorbeRo.Explorer.Console.Wizard.Distribution
{
	/// <summary>
	/// Description of SelectDistribution.
	/// </summary>
	[global::System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
	public partial class SelectDistribution 
	{
		private readonly BucketItem2 m_bucket;
		/// <summary>
		/// Makes Init run its body once; a null bucket never sets it.
		/// </summary>
		private bool m_isInit;
		/// <summary>
		/// Suppresses the handler while binding and preselecting, so Init raises exactly one step
		/// change.
		/// </summary>
		private bool m_skipSelectionChanged;

		public SelectDistribution(BucketItem2 bucket)
		{
			InitializeComponent();
			m_bucket = bucket;
			Init();
		}

		public int DistributionsCount {
			get {
				// Counts both regular and streaming distributions.
				return dataGrid.Rows.Count;
			}
		}
		
		public object SelectedDistribution {
			get {
				if(dataGrid.SelectedRows.Count > 0) {
					// Reads the hidden "Distribution" column, which holds either a CloudFrontDistribution2
					// or a StreamingDistribution; callers must check the type.
					return dataGrid.SelectedRows[0].Cells["Distribution"].Value;
				}

				return null;
			}
		}

		public override bool IsValid {
			get {
				return dataGrid.SelectedRows.Count > 0;
			}
		}

		public override void Selected()
		{
			base.Selected();
			dataGrid.Select();
		}

		public void Init()
		{
			if(m_isInit) {
				return;
			}

			// With no bucket the grid stays empty, so IsValid is false and the step cannot
			// proceed.
			if(m_bucket == null) {
				return;
			}
			
			System.Collections.Generic.List<CloudFrontDistribution2> distributions = m_bucket.GetDistributions();

			DataTable table = new DataTable();
			
			table.Columns.Add("Image", typeof(Image));
			table.Columns.Add("OriginName", typeof(string));
			table.Columns.Add("Comment", typeof(string));
			// Holds the distribution object itself. It is the fourth column, which the code hides
			// by index after binding, so the column order must stay as added.
			table.Columns.Add("Distribution", typeof(object));
			
			foreach(CloudFrontDistribution2 distribution in distributions) {
				table.Rows.Add(new object[] { TorbeRo.Explorer.Console.Properties.Resources.distribution, distribution.GetOriginName(), distribution.GetComment(), distribution });
			}
			
			foreach(StreamingDistribution streamingDistribution in m_bucket.GetStreamingDistributions()) {
				table.Rows.Add(new object [] { TorbeRo.Explorer.Console.Properties.Resources.streaming_distribution, streamingDistribution.GetOriginName(), streamingDistribution.GetConfig().GetComment(), streamingDistribution });
			}
			
			m_skipSelectionChanged = true;
			dataGrid.DataSource = table;

			dataGrid.Columns[3].Visible = false;
			// Preselects the first row so an existing distribution makes the step valid at once.
			if(dataGrid.Rows.Count > 0) {
				dataGrid.Rows[0].Selected = true;
			}

			m_skipSelectionChanged = false;

			m_isInit = true;
			
			OnStepChanged();
		}
		
		void dataGrid_SelectionChanged(object sender, EventArgs e)
		{
			if(m_skipSelectionChanged) {
				return;
			}
			
			OnStepChanged();
		}		
	}
}
