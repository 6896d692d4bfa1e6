using System;
using System.Collections.Generic;
using System.Configuration;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.SimpleNotificationService;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.S3Client.Data;

/// <summary>
/// What the bucket's properties pages read and change: versioning, the lost-object notification,
/// transfer acceleration and tags.
/// </summary>
// ReSharper disable once CheckNamespace
public partial class BucketItem2 : TagStore
{
	private const string LostObjectEvent = "s3:ReducedRedundancyLostObject";

	/// <summary>
	/// Turns versioning on or suspends it, and MFA delete on or off; a change of MFA delete goes
	/// with the account's MFA serial number and the device's code.
	/// </summary>
	public void SetVersioning(bool enabled, bool mfaDelete, string mfaCode)
	{
		var request = new PutBucketVersioningRequest
		{
			BucketName = BucketName,
			VersioningConfig = new S3BucketVersioningConfig { Status = enabled ? VersionStatus.Enabled : VersionStatus.Suspended, EnableMfaDelete = mfaDelete }
		};
		if (mfaCode != null)
			request.MfaCodes = new MfaCodes { SerialNumber = ((S3Settings)GetStorage()).MFASerialNumber, AuthenticationValue = mfaCode };
		m_session.Client.PutBucketVersioning(request);
	}

	/// <summary>
	/// The topic S3 tells of lost reduced-redundancy objects; off when the bucket names none, or
	/// when sns (null: the account's) no longer has it.
	/// </summary>
	public RRSNotification GetNotification(IAmazonSimpleNotificationService sns)
	{
		foreach (TopicConfiguration topic in m_session.Client.GetBucketNotification(BucketName).TopicConfigurations)
		{
			if (!topic.Events.Contains(LostObjectEvent))
				continue;
			try
			{
				(sns ?? NotificationClient()).GetTopicAttributes(topic.Topic);
				return new RRSNotification { Enabled = true, Topic = topic.Topic };
			}
			catch (Amazon.SimpleNotificationService.Model.NotFoundException)
			{
				break;
			}
		}
		return new RRSNotification { Enabled = false, Topic = string.Empty };
	}

	/// <summary>
	/// Has S3 tell the notification's topic of lost objects, or no topic when it is off; the
	/// bucket's other notifications stay. A topic given by name is made (or found) through sns
	/// (null: the account's).
	/// </summary>
	public void SaveNotification(RRSNotification notification, IAmazonSimpleNotificationService sns)
	{
		GetBucketNotificationResponse current = m_session.Client.GetBucketNotification(BucketName);
		var topics = current.TopicConfigurations.FindAll(t => !t.Events.Contains(LostObjectEvent));
		if (notification.Enabled)
		{
			string arn = notification.Topic.StartsWith("arn:") ? notification.Topic : (sns ?? NotificationClient()).CreateTopic(notification.Topic).TopicArn;
			topics.Add(new TopicConfiguration { Topic = arn, Events = new List<EventType> { LostObjectEvent } });
		}
		m_session.Client.PutBucketNotification(new PutBucketNotificationRequest
		{
			BucketName = BucketName,
			TopicConfigurations = topics,
			QueueConfigurations = current.QueueConfigurations,
			LambdaFunctionConfigurations = current.LambdaFunctionConfigurations
		});
	}

	/// <summary>
	/// SNS with the account's key, at the SnsServiceUrl setting when there is one, else in the
	/// account's region.
	/// </summary>
	private AmazonSimpleNotificationServiceClient NotificationClient()
	{
		var settings = (S3SettingsBase)GetStorage();
		var config = new AmazonSimpleNotificationServiceConfig();
		string serviceUrl = ConfigurationManager.AppSettings["SnsServiceUrl"];
		var s3 = settings as S3Settings;
		if (!string.IsNullOrEmpty(serviceUrl))
			config.ServiceURL = serviceUrl;
		else
			config.RegionEndpoint = Amazon.RegionEndpoint.GetBySystemName(s3 == null || s3.Region == null ? "us-east-1" : s3.Region);
		return new AmazonSimpleNotificationServiceClient(new BasicAWSCredentials(settings.AWSKey, settings.AWSSecret), config);
	}

	public Settings UserOptions()
	{
		return GetStorage();
	}

	string TagStore.Path()
	{
		return Path;
	}

	string TagStore.Name()
	{
		return Name;
	}

	public bool Confirm(Func<string, bool> ask)
	{
		if (m_session.Client.GetBucketAccelerateConfiguration(new GetBucketAccelerateConfigurationRequest { BucketName = BucketName }).Status == BucketAccelerateStatus.Enabled)
			return true;
		if (!ask(string.Format(Resources.strConfirmS3Accelerate, BucketName)))
			return false;
		m_session.Client.PutBucketAccelerateConfiguration(new PutBucketAccelerateConfigurationRequest
		{
			BucketName = BucketName,
			AccelerateConfiguration = new AccelerateConfiguration { Status = BucketAccelerateStatus.Enabled }
		});
		return true;
	}

	public TagCollection RetrieveData()
	{
		var tags = new TagCollection();
		try
		{
			foreach (Tag tag in m_session.Client.GetBucketTagging(new GetBucketTaggingRequest { BucketName = BucketName }).TagSet)
				tags.Tagging.Add(new TagEntry(tag.Key, tag.Value));
		}
		catch (AmazonS3Exception ex) when (ex.ErrorCode == "NoSuchTagSet")
		{
			// A bucket that was never tagged has no tag set.
			return tags;
		}
		return tags;
	}

	public void SaveData(TagCollection tags)
	{
		if (tags.Tagging.Count == 0)
		{
			m_session.Client.DeleteBucketTagging(new DeleteBucketTaggingRequest { BucketName = BucketName });
			return;
		}
		m_session.Client.PutBucketTagging(new PutBucketTaggingRequest
		{
			BucketName = BucketName,
			TagSet = tags.Tagging.ConvertAll(t => new Tag { Key = t.Key, Value = t.Value })
		});
	}
}
