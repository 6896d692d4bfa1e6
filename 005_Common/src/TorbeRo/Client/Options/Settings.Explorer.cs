using System;
using System.Reflection;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// What the explorer keeps of each account in its settings file.
	/// </summary>
	public partial class Settings : ISettings
	{
		/// <summary>
		/// The password the user unlocked the stored accounts with; null when none is in use.
		/// </summary>
		public static string MasterPassword { get; set; }

		public string Name { get; set; }

		public CloudType CloudType { get; set; }

		/// <summary>
		/// What names the account to the lists kept beside the settings (upload rules): its name,
		/// which no other account of the settings has.
		/// </summary>
		public string ID
		{
			get { return Name; }
		}

		/// <summary>
		/// What tells the account apart from the others where its name is not known (a job's
		/// manifest): its name here; an S3 account's access key.
		/// </summary>
		public virtual string UniqueName
		{
			get { return Name; }
		}

		/// <summary>
		/// True when the other settings stand for the same account: same kind and same name.
		/// </summary>
		public bool Compare(Settings other)
		{
			return other != null && other.GetType() == GetType() && other.CloudType == CloudType
				&& string.Equals(other.Name, Name, StringComparison.InvariantCultureIgnoreCase);
		}

		/// <summary>
		/// Copies each public read/write property of the other settings, so an edited account
		/// keeps its object while it takes the form's values.
		/// </summary>
		public void PopulateFrom(ISettings other)
		{
			foreach (PropertyInfo p in GetType().GetProperties())
			{
				if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
					p.SetValue(this, p.GetValue(other, null), null);
			}
		}

		/// <summary>
		/// Called after the settings file is read, with the version that wrote it and the running
		/// version; accounts whose stored form changed between versions bring it up to date here.
		/// </summary>
		public virtual void OnLoaded(Version settingsVersion, Version appVersion)
		{
		}

		/// <summary>
		/// Forgets what this account unlocked with the master password, so the next use asks for
		/// it again.
		/// </summary>
		public virtual void ClearMasterPassword()
		{
		}
	}
}
