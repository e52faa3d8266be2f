/*
 * Formats a TimeSpan as its non-zero days, hours and minutes, each followed by its Language unit,
 * plus seconds when hasSecond is set. If nothing has been written, seconds are shown when
 * requested (45s gives "45" plus the second unit); otherwise a zero minute count is shown, so the
 * result is never empty.
 */
using System;
using System.Text;

public static class TimeSpanExtensions
{
	/// <summary>
	/// 得到自带单位的time
	/// </summary>
	/// <returns>.</returns>
	/// <param name="timeSpan">.</param>
	/// <param name="hasSecond">.</param>
	public static string ToStringWithUnit(this TimeSpan timeSpan, bool hasSecond = false)
	{
		StringBuilder builder = new StringBuilder();

		if (timeSpan.Days > 0)
		{
			builder.AppendFormat("{0}{1}", timeSpan.Days, Language.Day);
		}

		if (timeSpan.Hours > 0)
		{
			builder.AppendFormat("{0}{1}", timeSpan.Hours, Language.Hour);
		}

		if (timeSpan.Minutes > 0)
		{
			builder.AppendFormat("{0}{1}", timeSpan.Minutes, Language.Minute);
		}

		if (hasSecond)
		{
			if (timeSpan.Seconds > 0 || builder.Length == 0)
			{// 小于1s也要显示
				builder.AppendFormat("{0}{1}", timeSpan.Seconds, Language.Second);
			}
		}
		else
		{
			if (builder.Length == 0)
			{
				builder.AppendFormat("{0}{1}", timeSpan.Minutes, Language.Minute);
			}
		}

		return builder.ToString();
	}
}
