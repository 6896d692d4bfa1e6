namespace TorbeRo.Client.Command
{
	/// <summary>
	/// Sets the logging or metrics of an Azure storage account's blob service (its root is the
	/// source; the settings are the parameters).
	/// </summary>
	public class AzureServicePropertiesCommand : ExecutableCommand
	{
		public AzureServicePropertiesCommand(CommandType commandType, StorageItem source)
			: base(commandType, source, null)
		{
		}

		public static bool IsAzureCommand(CommandType type)
		{
			return type == CommandType.SetAzureLogging || type == CommandType.SetAzureMetrics;
		}

		/// <summary>
		/// Only the part the command names is taken from the page's settings; the rest stays as the
		/// service has it, so the logging and metrics pages of one dialog don't undo each other.
		/// </summary>
		protected override void RunInternal()
		{
			AccountEntry account = ((AzureFolder)Source).Account;
			var wanted = (AzureMetricsSettings)Parameters;
			AzureMetricsSettings current = account.GetProperties();
			if (CommandType == CommandType.SetAzureLogging)
				current.Properties.Logging = wanted.Properties.Logging;
			else
				current.Properties.HourMetrics = wanted.Properties.HourMetrics;
			account.SetProperties(current);
		}

		public override string ToString()
		{
			return CommandType + " " + Source;
		}
	}
}
