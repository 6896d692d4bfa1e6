using System;

/// <summary>
/// A page of a distribution's properties, handed the dialog that shows it.
/// </summary>
// ReSharper disable once CheckNamespace
public interface IDistributionAware
{
	void SetDistribution(IDistributionAware2 distribution);
}

/// <summary>
/// A distribution's properties dialog as its pages tell it of their changes.
/// </summary>
// ReSharper disable once CheckNamespace
public interface IDistributionAware2
{
	/// <summary>
	/// The basic page has a distribution (or will create one), or none.
	/// </summary>
	void SetDistributionEnabled(object sender, bool enabled);

	/// <summary>
	/// A page other than the basic one was changed.
	/// </summary>
	void RefreshDistributionOptions(object sender);
}

/// <summary>
/// A page that works on a bucket.
/// </summary>
// ReSharper disable once CheckNamespace
public interface IBucketAware
{
}

/// <summary>
/// The distribution a properties dialog loaded.
/// </summary>
// ReSharper disable once CheckNamespace
public class DistributionChangedEventArgs : EventArgs
{
	private readonly Distribution2 m_distribution;

	public DistributionChangedEventArgs(Distribution2 distribution)
	{
		m_distribution = distribution;
	}

	public Distribution2 GetDistribution()
	{
		return m_distribution;
	}
}
