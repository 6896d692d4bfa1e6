/*
 * Holds the strings, images and tab types that one storage account kind shows in the interface,
 * each readable and replaceable through a property. Most title properties are built on first read,
 * either formatted with AccountName or copied from Resources, and then cached in their field. A
 * setter replaces the cached value. A cached title is rebuilt only when its field is null or
 * empty, so changing AccountName after a title was read leaves that title as it was until it is
 * set to null or empty.
 */
using System;
using System.Drawing;
using TorbeRo.Explorer.Console.Controls;
using TorbeRo.Explorer.Console.Properties;

public class UiResources2
{
	#region Cache

	/// <summary>
	/// Backs AccountName, whose value is put into the account titles when they are first built.
	/// </summary>
	private string storageServiceName;
	private string registeredAccountsHeader;
	private string newAccountTitle;
	private string addAccountTitle;
	private string accountHint;
	private string editAccountTitle;
	private string editAccountDescription;
	private string storageAccountsTitle;

	private string newBucketTitle;
	private string selectBucketsText;
	private string selectBucketsDescription;
	private string anyBucketOption;
	private string specificBucketOption;
	private string notSpecificBucketOption;

	/// <summary>
	/// Each bucket rule text defaults to its own resource string on first read.
	/// </summary>
	private string anyBucketRuleText;
	private string includeSpecificBucketRuleText;
	private string excludeSpecificBucketRuleText;

	/// <summary>
	/// These fields back AccountIcon, SmallIcon, LargeIcon and WideIcon in this order, and none of
	/// them has a default.
	/// </summary>
	private Bitmap registeredAccountsImageSmall;
	private Bitmap connectionSettingsImage;
	private Bitmap optionsImage;
	private Bitmap logsImage;

	/// <summary>
	/// consoleUiFactoryType backs SettingsTabType, and mainFormUiFactoryType backs LastTabType.
	/// </summary>
	private Type consoleUiFactoryType;
	private Type mainFormUiFactoryType;

	#endregion

	/// <summary>
	/// Set this before reading any title that uses it. A title read while this is null is formatted
	/// with a null argument, which string.Format renders as empty, and that result is cached.
	/// </summary>
	public string AccountName
	{
		get { return storageServiceName; }
		set { storageServiceName = value; }
	}

	public string RegisteredAccountsTitle
	{
		get
		{
			if (string.IsNullOrEmpty(registeredAccountsHeader))
			{
				// Example: with AccountName set to X, the first read formats the resource with X
				// and stores the result, and later reads return that stored text even if
				// AccountName changes.
				registeredAccountsHeader = string.Format(Resources.strRegisteredStorageAccounts, AccountName);
			}
			return registeredAccountsHeader;
		}
		// Setting null or an empty string makes the next read rebuild the title from the resource
		// and the current AccountName.
		set { registeredAccountsHeader = value; }
	}

	public string NewAccountTitle
	{
		get
		{
			if (string.IsNullOrEmpty(newAccountTitle))
			{
				newAccountTitle = string.Format(Resources.strNewStorageAccount, AccountName);
			}
			return newAccountTitle;
		}
		set { newAccountTitle = value; }
	}

	public string AddAccountTitle
	{
		get
		{
			if (string.IsNullOrEmpty(addAccountTitle))
			{
				addAccountTitle = string.Format(Resources.strAddNewStorageAccount, AccountName);
			}
			return addAccountTitle;
		}
		set { addAccountTitle = value; }
	}

	/// <summary>
	/// Has no default and returns null until it is set.
	/// </summary>
	public string AccountHint
	{
		get { return accountHint; }
		set { accountHint = value; }
	}

	public string EditAccountTitle
	{
		get
		{
			if (string.IsNullOrEmpty(editAccountTitle))
			{
				editAccountTitle = string.Format(Resources.strEditStorageAccount, AccountName);
			}
			return editAccountTitle;
		}
		set { editAccountTitle = value; }
	}

	public string EditAccountDescription
	{
		get
		{
			if (string.IsNullOrEmpty(editAccountDescription))
			{
				editAccountDescription = string.Format(Resources.strEditStorageAccountDescription, AccountName);
			}
			return editAccountDescription;
		}
		set { editAccountDescription = value; }
	}

	public string AccountsTitle
	{
		get
		{
			if (string.IsNullOrEmpty(storageAccountsTitle))
			{
				storageAccountsTitle = string.Format(Resources.strStorageAccounts, AccountName);
			}
			return storageAccountsTitle;
		}
		set { storageAccountsTitle = value; }
	}

	public string NewBucketText
	{
		get
		{
			if (string.IsNullOrEmpty(newBucketTitle))
			{
				// Bucket texts take no account name; each copies its resource string as it stands
				// at first read.
				newBucketTitle = Resources.strNewBucket;
			}
			return newBucketTitle;
		}
		set { newBucketTitle = value; }
	}

	public string SelectBucketsText
	{
		get
		{
			if (string.IsNullOrEmpty(selectBucketsText))
			{
				selectBucketsText = Resources.strSelectBucketsText;
			}
			return selectBucketsText;
		}
		set { selectBucketsText = value; }
	}

	public string SelectBucketsDescription
	{
		get
		{
			if (string.IsNullOrEmpty(selectBucketsDescription))
			{
				selectBucketsDescription = Resources.strSelectBucketsDescription;
			}
			return selectBucketsDescription;
		}
		set { selectBucketsDescription = value; }
	}

	public string AnyBucketText
	{
		get
		{
			if (string.IsNullOrEmpty(anyBucketOption))
			{
				anyBucketOption = Resources.strAnyBucketText;
			}
			return anyBucketOption;
		}
		set { anyBucketOption = value; }
	}

	public string SpecificBucketText
	{
		get
		{
			if (string.IsNullOrEmpty(specificBucketOption))
			{
				specificBucketOption = Resources.strSpecificBucketText;
			}
			return specificBucketOption;
		}
		set { specificBucketOption = value; }
	}

	public string ExceptBucketText
	{
		get
		{
			if (string.IsNullOrEmpty(notSpecificBucketOption))
			{
				notSpecificBucketOption = Resources.strExceptBucketText;
			}
			return notSpecificBucketOption;
		}
		set { notSpecificBucketOption = value; }
	}

	public string RuleAnyBucketText
	{
		get
		{
			if (string.IsNullOrEmpty(anyBucketRuleText))
			{
				anyBucketRuleText = Resources.strRuleAnyBucket;
			}
			return anyBucketRuleText;
		}
		set { anyBucketRuleText = value; }
	}

	public string RuleIncludeBucketText
	{
		get
		{
			if (string.IsNullOrEmpty(includeSpecificBucketRuleText))
			{
				includeSpecificBucketRuleText = Resources.strRuleIncludeBucket;
			}
			return includeSpecificBucketRuleText;
		}
		set { includeSpecificBucketRuleText = value; }
	}

	public string RuleExcludeBucketText
	{
		get
		{
			if (string.IsNullOrEmpty(excludeSpecificBucketRuleText))
			{
				excludeSpecificBucketRuleText = Resources.strRuleExcludeBucket;
			}
			return excludeSpecificBucketRuleText;
		}
		set { excludeSpecificBucketRuleText = value; }
	}

	public Bitmap AccountIcon
	{
		get { return registeredAccountsImageSmall; }
		set { registeredAccountsImageSmall = value; }
	}

	public Bitmap SmallIcon
	{
		get { return connectionSettingsImage; }
		set { connectionSettingsImage = value; }
	}

	public Bitmap LargeIcon
	{
		get { return optionsImage; }
		set { optionsImage = value; }
	}

	public Bitmap WideIcon
	{
		get { return logsImage; }
		set { logsImage = value; }
	}

	/// <summary>
	/// Falls back to SettingsTab when it is unset or set to null, and the fallback is then cached
	/// like the text titles.
	/// </summary>
	public Type SettingsTabType
	{
		get
		{
			if (consoleUiFactoryType == null)
			{
				consoleUiFactoryType = typeof(SettingsTab);
			}
			return consoleUiFactoryType;
		}
		set { consoleUiFactoryType = value; }
	}

	/// <summary>
	/// Unlike SettingsTabType, this has no fallback and stays null until a type is set.
	/// </summary>
	public Type LastTabType
	{
		get { return mainFormUiFactoryType; }
		set { mainFormUiFactoryType = value; }
	}
}
