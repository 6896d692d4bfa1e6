/*
 * The S3 settings tab with a different help-link address, supplied by overriding GetHelpUrl.
 */
using TextData;

namespace TorbeRo.Explorer.Console.Controls
{
    public class S3ChineseSettingsTab : S3SettingsTab
    {
        protected override string GetHelpUrl()
        {
            return StringTable.CachedString367();
        }

        public S3ChineseSettingsTab()
		{

        }
    }
}
