/*
 * Keeps an ordered list of bars and keeps each bar's series back-reference in step with
 * membership. Add, insert, replace, remove and clear set or clear the bar's series and flag the
 * cached totals stale, as does SetValue on a member bar. Each of the six statistic getters checks
 * that flag and, when it is set, recomputes all six in one pass through RecalculateTotals before
 * returning the cached value. FillMode is a setting that Bar.Draw reads to choose its layers.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.ComponentModel;

[TypeConverterAttribute(typeof(ExpandableObjectConverter))]
public class BarSeries : IList<Bar>
{
	/// <summary>
	/// Set by list changes here and by Bar.SetValue; cleared only by RecalculateTotals.
	/// </summary>
	private bool totalsStale = false;

	[Browsable(false)]
	public bool TotalsStale
	{
		get { return totalsStale; }
		set { totalsStale = value; }
	}

	private List<Bar> bars = new List<Bar>();

	private double maxValue;
	[System.Runtime.CompilerServices.SpecialName]
	public double MaxValue()
	{
		if (TotalsStale)
		{
			RecalculateTotals();
		}
		return maxValue;
	}

	private double minValue;
	[System.Runtime.CompilerServices.SpecialName]
	public double MinValue()
	{
		if (TotalsStale)
		{
			RecalculateTotals();
		}
		return minValue;
	}

	private double sum = 0;
	[System.Runtime.CompilerServices.SpecialName]
	public double Sum()
	{
		if (TotalsStale)
		{
			RecalculateTotals();
		}
		return sum;
	}

	private double maxAbs;
	[System.Runtime.CompilerServices.SpecialName]
	public double MaxAbs()
	{
		if (TotalsStale)
		{
			RecalculateTotals();
		}
		return maxAbs;
	}

	private double minAbs = 0;
	[System.Runtime.CompilerServices.SpecialName]
	public double MinAbs()
	{
		if (TotalsStale)
		{
			RecalculateTotals();
		}
		return minAbs;
	}

	private double sumAbs;
	[System.Runtime.CompilerServices.SpecialName]
	public double SumAbs()
	{
		if (TotalsStale)
		{
			RecalculateTotals();
		}
		return sumAbs;
	}

	/// <summary>
	/// Seeds the extremes from the first bar, then scans every bar including the first, so the sums
	/// start at zero. Example for values 3, -5, 2: sum 0, sumAbs 10, max 3, min -5, maxAbs 5,
	/// minAbs 2. An empty list yields all zeros.
	/// </summary>
	private void RecalculateTotals()
	{
		if (bars.Count <= 0)
		{
			maxValue = minValue = sum = 0;
			maxAbs = minAbs = sumAbs = 0;
		}
		else
		{
			sum = sumAbs = 0;
			maxValue = minValue = bars[0].GetValue();
			maxAbs = minAbs = Math.Abs(bars[0].GetValue());
			foreach (Bar bar in bars)
			{
				sum += bar.GetValue();
				sumAbs += Math.Abs(bar.GetValue());
				// The else-if is enough: the extremes start equal, so a value above the maximum
				// cannot also be below the minimum.
				if (bar.GetValue() > maxValue)
				{
					maxValue = bar.GetValue();
				}
				else if (bar.GetValue() < minValue)
				{
					minValue = bar.GetValue();
				}
				if (Math.Abs(bar.GetValue()) > maxAbs)
				{
					maxAbs = Math.Abs(bar.GetValue());
				}
				else if (Math.Abs(bar.GetValue()) < minAbs)
				{
					minAbs = Math.Abs(bar.GetValue());
				}
			}
		}
		TotalsStale = false;
	}

	private BarSeries.BarFillMode fillMode = BarSeries.BarFillMode.Default;

	[Browsable(true)]
	[CategoryAttribute("Bar Chart")]
	public BarFillMode FillMode
	{
		get { return fillMode; }
		set { fillMode = value; }
	}

	public enum BarFillMode
	{
		Default,
		Radial,
		Solid
	}

	private int barWidth = 0;

	[Browsable(true)]
	[CategoryAttribute("Bar Chart")]
	public int BarWidth
	{
		get { return barWidth; }
		set { barWidth = value; }
	}

	public BarSeries()
	{
		// Totals start at zero with the stale flag clear, matching what RecalculateTotals gives
		// for an empty list.
		sum = maxValue = minValue = 0;
		FillMode = BarFillMode.Default;
	}

	#region IList<Bar> Members

	public int IndexOf(Bar item)
	{
		return bars.IndexOf(item);
	}

	public void Insert(int index, Bar item)
	{
		// The bar learns its series before the insert, and totals are flagged stale after it.
		item.SetSeries(this);
		bars.Insert(index, item);
		TotalsStale = true;
	}

	public void RemoveAt(int index)
	{
		// The departing bar is detached first, so later SetValue calls on it no longer touch this
		// series.
		bars[index].SetSeries(null);
		bars.RemoveAt(index);
		TotalsStale = true;
	}

	public Bar this[int index]
	{
		get { return bars[index]; }
		set
		{
			// Replacing detaches the old bar, attaches the new one, and flags the totals stale.
			bars[index].SetSeries(null);
			bars[index] = value;
			bars[index].SetSeries(this);
			TotalsStale = true;
		}
	}

	public void Add(Bar item)
	{
		bars.Add(item);
		item.SetSeries(this);
		TotalsStale = true;
	}

	public void Clear()
	{
		foreach (Bar bar in bars)
		{
			bar.SetSeries(null);
		}
		bars.Clear();
		TotalsStale = true;
	}

	public bool Contains(Bar item)
	{
		return bars.Contains(item);
	}

	public void CopyTo(Bar[] array, int arrayIndex)
	{
		bars.CopyTo(array, arrayIndex);
	}

	public int Count
	{
		get { return bars.Count; }
	}

	public bool IsReadOnly
	{
		get { return false; }
	}

	public bool Remove(Bar item)
	{
		// The item is detached and the flag is set whether or not it was found; the result comes
		// from List.Remove.
		item.SetSeries(null);
		bool result = bars.Remove(item);
		TotalsStale = true;
		return result;
	}

	#endregion

	#region IEnumerable<Bar> Members

	public IEnumerator<Bar> GetEnumerator()
	{
		return bars.GetEnumerator();
	}

	#endregion

	#region IEnumerable Members

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return bars.GetEnumerator();
	}

	#endregion
}
