using System;
using System.Windows.Forms;
using Amazon.S3;
using Amazon.S3.Model;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.PolicyEditor
{
	/// <summary>
	/// A policy that the editor loads and saves.
	/// </summary>
	public interface IEditPolicyDocument
	{
		void Load();

		void SetDocument(string text);
	}

	/// <summary>
	/// Where an edited policy lives; holds its text once loaded (null while there is none).
	/// </summary>
	public abstract class PolicySource : IEditPolicyDocument
	{
		protected string m_text;

		public bool HasPolicy
		{
			get { return m_text != null; }
		}

		/// <summary>
		/// The loaded text; without a policy, ifNone or else an empty new policy.
		/// </summary>
		public string GetPolicyText(string ifNone)
		{
			return m_text ?? ifNone ?? Resources.strNewBucketPolicy;
		}

		public abstract void Load();

		public abstract void SetDocument(string text);

		public abstract void Delete();
	}

	/// <summary>
	/// The policy of an S3 bucket (Get/Put/DeleteBucketPolicy).
	/// </summary>
	public class BucketPolicySource : PolicySource
	{
		private readonly BucketItem2 m_bucket;
		private readonly AmazonS3Client m_client;

		public BucketPolicySource(CloudSession session, string bucketName)
		{
			m_bucket = new BucketItem2(session, session.ConnectedBucket, bucketName);
			m_client = session.Client;
		}

		public BucketItem2 Bucket
		{
			get { return m_bucket; }
		}

		/// <summary>
		/// The SDK gives an empty policy for a bucket without one.
		/// </summary>
		public override void Load()
		{
			string policy = m_client.GetBucketPolicy(new GetBucketPolicyRequest { BucketName = m_bucket.BucketName }).Policy;
			m_text = string.IsNullOrEmpty(policy) ? null : policy;
		}

		public override void SetDocument(string text)
		{
			m_client.PutBucketPolicy(new PutBucketPolicyRequest { BucketName = m_bucket.BucketName, Policy = text });
			m_text = text;
		}

		public override void Delete()
		{
			m_client.DeleteBucketPolicy(new DeleteBucketPolicyRequest { BucketName = m_bucket.BucketName });
			m_text = null;
		}
	}

	/// <summary>
	/// The text of a policy to save, checked as a policy first.
	/// </summary>
	public class PolicyComponents
	{
		private readonly string m_text;

		public PolicyComponents(string text)
		{
			m_text = text;
		}

		/// <summary>
		/// The text, once it reads as a policy with an action in each statement.
		/// </summary>
		public string GetValidText()
		{
			PolicyDocument.Parse(m_text);
			return m_text;
		}
	}

	/// <summary>
	/// A load or save of a policy, run on a worker; its error is kept, not thrown.
	/// </summary>
	public abstract class PolicyTask
	{
		private volatile bool m_cancelled;

		protected readonly IEditPolicyDocument m_document;

		protected PolicyTask(IEditPolicyDocument document)
		{
			m_document = document;
		}

		public Exception LastError { get; private set; }

		public void Run()
		{
			if (m_cancelled)
				return;
			try
			{
				Execute();
			}
			catch (Exception ex)
			{
				LastError = ex;
			}
		}

		/// <summary>
		/// A task cancelled before it runs does nothing; one running finishes its request.
		/// </summary>
		public void Cancel()
		{
			m_cancelled = true;
		}

		protected abstract void Execute();
	}

	public class PolicyLoader : PolicyTask
	{
		public PolicyLoader(IEditPolicyDocument document)
			: base(document)
		{
		}

		protected override void Execute()
		{
			m_document.Load();
		}
	}

	public class PolicySaver : PolicyTask
	{
		private readonly PolicyComponents m_components;

		public PolicySaver(IEditPolicyDocument document, PolicyComponents components)
			: base(document)
		{
			m_components = components;
		}

		protected override void Execute()
		{
			m_document.SetDocument(m_components.GetValidText());
		}
	}

	/// <summary>
	/// A window shown modally over another.
	/// </summary>
	public interface ICompareWindow
	{
		DialogResult ShowWindow(IWin32Window owner);
	}
}
