using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class IdleNumber
{
	/// <summary>
	/// Index 0 holds units, index 1 thousands, and so on; setFromDouble replaces this list with a
	/// new one instead of editing it.
	/// </summary>
	public List<int> threeDigitValues = new List<int>();

	public IdleNumber()
	{
		threeDigitValues.Add (0);
	}
	/// <summary>
	/// Values up to 999 become a single group directly; larger ones are split by setFromDouble.
	/// </summary>
	public IdleNumber(int n)
	{
		if (n <= 999)
			threeDigitValues.Add (n);
		else
			setFromDouble (n);
	}
	public IdleNumber(double d)
	{
		if (d < 0) {
			d = 0f;
		}
		setFromDouble (d);
	}
	/// <summary>
	/// Starts from zero and adds n, so the copy gets its own list from setFromDouble and never
	/// shares n's list.
	/// </summary>
	public IdleNumber(IdleNumber n)
	{
		threeDigitValues.Add (0);
		AddNumber (n);
	}
	/// <summary>
	/// Keeps the caller's list reference, so both sides see edits until a setFromDouble call swaps
	/// in a new list.
	/// </summary>
	public IdleNumber(List<int> threeDigts)
	{
		threeDigitValues = threeDigts;
	}

	public bool isValid()
	{
		foreach (int n in threeDigitValues) {
			if (n < 0 || n > 999)
				return false;
		}
		return true;
	}

	public int GetThreeDigitInt()
	{
		return threeDigitValues[0];
	}

	/// <summary>
	/// Edits the list in place, unlike setFromDouble, so a list passed to the list constructor
	/// changes too.
	/// </summary>
	public void SetToZero()
	{
		threeDigitValues.Clear ();
		threeDigitValues.Add (0); 
	}

	public string StringVersionA()
	{
		string str;
		if (threeDigitValues.Count == 1)
		{
			str = threeDigitValues [0].ToString();
		}
		else
		{
			// With [567, 234, 1], 234/1000 formats as "0.234", Substring(2) drops "0.", giving
			// "1.234m".
			str = threeDigitValues [threeDigitValues.Count - 1].ToString () + "." + string.Format ("{0:#,0.000}", (float)threeDigitValues [threeDigitValues.Count - 2] / 1000f).Substring (2) + threeDigitDesignator (threeDigitValues.Count - 1);
		}
		return str;
	}
	/// <summary>
	/// Like StringVersionA but with one decimal: [567, 234, 1] gives "1.2m". When the second group
	/// is 950 or more, the top group is raised by one and ".0" is written, so [0, 960, 1] shows
	/// "2.0m".
	/// </summary>
	public string StringVersionC()
	{
		string str;
		if (threeDigitValues.Count == 1)
		{
			str = threeDigitValues [0].ToString();
		}
		else if(threeDigitValues [threeDigitValues.Count - 2] >= 950)
		{
			str = (threeDigitValues [threeDigitValues.Count - 1] + 1).ToString() + ".0" + threeDigitDesignator (threeDigitValues.Count - 1);
		}
		else
		{
			str = threeDigitValues [threeDigitValues.Count - 1].ToString () + "." + string.Format ("{0:#,0.0}", (float)threeDigitValues [threeDigitValues.Count - 2] / 1000f).Substring (2) + threeDigitDesignator (threeDigitValues.Count - 1);
		}
		return str;
	}
	/// <summary>
	/// Shows only the top group with its suffix, so [567, 234, 1] gives "1m".
	/// </summary>
	public string StringVersionB()
	{
		return threeDigitValues [threeDigitValues.Count -1].ToString() + threeDigitDesignator (threeDigitValues.Count - 1);
	}
	/// <summary>
	/// The argument is the index of the top group, so 0 gives no suffix and 1 gives "k". Indices
	/// above 101 give "?#"; negative ones give an empty string.
	/// </summary>
	string threeDigitDesignator(int threeDigitCount)
	{
		switch (threeDigitCount) {
		case 0:
			return "";
		case 1:
			return "k";
		case 2:
			return "m";
		case 3:
			return "b";
		case 4:
			return "t";
		case 5:
			return "q";
		case 6:
			return "Q";
		case 7:
			return "s";
		case 8:
			return "S";
		case 9:
			return "o";
		case 10:
			return "n";
		case 11:
			return "D";
		case 12:
			return "uD";
		case 13:
			return "dD";
		case 14:
			return "tD";
		case 15:
			return "qD";
		case 16:
			return "QD";
		case 17:
			return "sD";
		case 18:
			return "SD";
		case 19:
			return "oD";
		case 20:
			return "nD";
		case 21:
			return "V";
		case 22:
			return "uV";
		case 23:
			return "dV";
		case 24:
			return "tV";
		case 25:
			return "qV";
		case 26:
			return "QV";
		case 27:
			return "sV";
		case 28:
			return "SV";
		case 29:
			return "oV";
		case 30:
			return "nV";
		case 31:
			return "T";
		case 32:
			return "uT";
		case 33:
			return "dT";
		case 34:
			return "tT";
		case 35:
			return "qT";
		case 36:
			return "QT";
		case 37:
			return "sT";
		case 38:
			return "ST";
		case 39:
			return "oT";
		case 40:
			return "nT";
		case 41:
			return "Qd";
		case 42:
			return "uQd";
		case 43:
			return "dQd";
		case 44:
			return "tQd";
		case 45:
			return "qQd";
		case 46:
			return "QQd";
		case 47:
			return "sQd";
		case 48:
			return "SQd";
		case 49:
			return "oQd";
		case 50:
			return "nQd";
		case 51:
			return "QD";
		case 52:
			return "uQD";
		case 53:
			return "dQD";
		case 54:
			return "tQD";
		case 55:
			return "qQD";
		case 56:
			return "QQD";
		case 57:
			return "sQD";
		case 58:
			return "SQD";
		case 59:
			return "oQD";
		case 60:
			return "nQD";
		case 61:
			return "Sd";
		case 62:
			return "uSd";
		case 63:
			return "dSd";
		case 64:
			return "tSd";
		case 65:
			return "qSd";
		case 66:
			return "QSd";
		case 67:
			return "sSd";
		case 68:
			return "SSd";
		case 69:
			return "oSd";
		case 70:
			return "nSd";
		case 71:
			return "SD";
		case 72:
			return "uSD";
		case 73:
			return "dSD";
		case 74:
			return "tSD";
		case 75:
			return "qSD";
		case 76:
			return "QSD";
		case 77:
			return "sSD";
		case 78:
			return "SSD";
		case 79:
			return "oSD";
		case 80:
			return "nSD";
		case 81:
			return "Od";
		case 82:
			return "uOd";
		case 83:
			return "dOd";
		case 84:
			return "tOd";
		case 85:
			return "qOd";
		case 86:
			return "QOd";
		case 87:
			return "sOd";
		case 88:
			return "SOd";
		case 89:
			return "oOd";
		case 90:
			return "nOd";
		case 91:
			return "Nd";
		case 92:
			return "uNd";
		case 93:
			return "dNd";
		case 94:
			return "tNd";
		case 95:
			return "qNd";
		case 96:
			return "QNd";
		case 97:
			return "sNd";
		case 98:
			return "SNd";
		case 99:
			return "oNd";
		case 100:
			return "nNd";
		case 101:
			return "C";

		default:
			if (threeDigitCount > 101)
				return "?#";
			return "";
		}
	}
	public void AddNumber(int n)
	{
		AddNumber (new IdleNumber (n));
	}
	public void AddNumber(double d)
	{
		setFromDouble (toDouble () + d);
	}
	public void AddNumber(IdleNumber num)
	{
		if (num == null)
			return;
		setFromDouble (toDouble () + num.toDouble ());
	}
	public bool IsGreaterThanOrEqualTo(double number)
	{
		return toDouble() >= number; 
	}
	/// <summary>
	/// Subtracts from a throwaway copy, so this value never changes; the subtraction succeeds
	/// exactly when num is less than or equal to this value.
	/// </summary>
	public bool IsGreaterThanOrEqualTo(IdleNumber num)
	{
		IdleNumber temp = new IdleNumber ();
		temp.AddNumber (this);
		if (temp.SubtractNumber (num))
			return true;
		return false;
	}
	/// <summary>
	/// Each GetMultipliedBy overload works on a copy and leaves this instance unchanged.
	/// </summary>
	public IdleNumber GetMultipliedBy(int num)
	{
		IdleNumber temp = new IdleNumber (this);
		temp.MultiplyBy ((float)num);
		return temp;
	}
	public IdleNumber GetMultipliedBy(float num)
	{
		IdleNumber temp = new IdleNumber (this);
		temp.MultiplyBy ((float)num);
		return temp;
	}
	public IdleNumber GetMultipliedBy(IdleNumber num)
	{
		IdleNumber temp = new IdleNumber (this);
		temp.MultiplyBy (num);
		return temp;
	}
	public void MultiplyBy(double d)
	{
		setFromDouble (toDouble () * d);
	}
	public void MultiplyBy(float f)
	{
		double temp = toDouble () * f;
		setFromDouble (temp);
	}
	public void MultiplyBy(IdleNumber num)
	{
		double temp = toDouble () * num.toDouble ();
		setFromDouble (temp);
	}
	/// <summary>
	/// Peels off one group per pass. For 1234567: 1234567 % 1000 = 567, leaving 1234000; 1234000 %
	/// 10^6 = 234000, divided by 1000 gives 234; the last pass gives 1. Any fraction lands in the
	/// first remainder and is cut by the int cast, so 2.5 becomes [2].
	/// </summary>
	public void setFromDouble(double d)
	{
		if (d <= 0)
			threeDigitValues = new List<int> () { 0 };
		else
		{
			threeDigitValues = new List<int> ();
			int i = 1;
			while (d > 0)
			{
				double remainder = d % (System.Math.Pow (1000, i));
				threeDigitValues.Add ((int)(remainder / System.Math.Pow (1000, i - 1)));
				d -= remainder;
				i++;
			}
		}
	}
	public double toDouble()
	{
		double d = 0;
		for (int i = 0;i < threeDigitValues.Count;i++)
		{
			d += (double)threeDigitValues [i] * System.Math.Pow (1000, i);
		}
		// A negative sum is reported as double.MaxValue instead of being returned.
		if (d < 0)
		{
			d = double.MaxValue;
		}
		return d;
	}
	/// <summary>
	/// A result below zero becomes zero through setFromDouble.
	/// </summary>
	public void SubtractNumber(double d)
	{
		setFromDouble(this.toDouble () - d);
	}
	/// <summary>
	/// When num is larger, nothing changes and false is returned, which IsGreaterThanOrEqualTo
	/// relies on.
	/// </summary>
	public bool SubtractNumber(IdleNumber num)
	{
		double current = this.toDouble ();
		double subtractor = num.toDouble ();
		if (subtractor <= current) {
			setFromDouble (current - subtractor);
			return true;
		} else
			return false;
	}
	/// <summary>
	/// Returns a plain ratio, not a percentage: 250 of 1000 gives 0.25.
	/// </summary>
	public float PercentageOf(IdleNumber biggerNum)
	{
		return (float)(toDouble () / biggerNum.toDouble ());
	}
	/// <summary>
	/// The result goes through the double constructor, so it is truncated to a whole number and a
	/// negative result becomes zero.
	/// </summary>
	public IdleNumber GetDividedBy(double d)
	{
		return new IdleNumber(toDouble () / d);
	}
	public IdleNumber GetDividedBy(IdleNumber smallerNum)
	{
		return new IdleNumber (this.toDouble () / smallerNum.toDouble ());
	}
	/// <summary>
	/// Reads only the two lowest groups of each operand, so only values up to 999,999 are taken
	/// whole. For [500, 2] / [0, 1]: 2500 / 1000 = 2.5, truncated to 2.
	/// </summary>
	public IdleNumber DivideBySixDigits(IdleNumber smallerNum)
	{
		float numA = (float)this.threeDigitValues [0];
		if(this.threeDigitValues.Count > 1)
			numA += (float)this.threeDigitValues [1] * 1000;
		float numB = (float)smallerNum.threeDigitValues [0];
		if(smallerNum.threeDigitValues.Count > 1)
			numB += (float)smallerNum.threeDigitValues [1] * 1000;
		// The quotient is never below 1, even when numA is smaller than numB.
		int quotient = Mathf.Max(1, (int)(numA / numB));
		IdleNumber answer = new IdleNumber();
		// A quotient of 12345 is split by hand into [345, 12].
		if (quotient > 999)
			answer.threeDigitValues = new List<int> () { quotient % 1000, quotient / 1000 };
		else
			answer = new IdleNumber (quotient);
		return answer;
	}
	/// <summary>
	/// Sums 1 through i recursively, so TriNum(4) = 4 + 3 + 2 + 1 = 10; it expects i to be zero or
	/// more.
	/// </summary>
	public static int TriNum(int i)
	{
		if (i == 0)
			return 0;
		if (i == 1)
			return 1;
		return i + TriNum (i - 1);
	}

	/// <summary>
	/// Each unit is printed only when its quotient is strictly above 1, so 90061 seconds gives "1d
	/// 1h 1m 1s", but exactly 3600 seconds gives "60m 0s".
	/// </summary>
	public static string FormatTime(double seconds)
	{
		string str = string.Empty;
		double temp = seconds;
		double quotient = (seconds / 60 / 60 / 24);
		if (quotient > 1)
		{
			str += (int)quotient + "d ";
			temp %= 60 * 60 * 24;
		}
		quotient = temp / 60 / 60;
		if (quotient > 1)
		{
			str += (int)quotient + "h ";
			temp %= 60 * 60;
		}
		quotient = temp / 60;
		if (quotient > 1)
		{
			str += (int)quotient + "m ";
			temp %= 60;
		}
		str += string.Format ("{0:#,0}", temp) + "s";
		return str;
	}
	/// <summary>
	/// Returns only the largest unit whose quotient is above 1, so 90061 seconds gives "1d ". Under
	/// a minute, seconds keep one decimal: 12.34 gives "12.3s".
	/// </summary>
	public static string FormatTimeB(double seconds)
	{
		string str = string.Empty;
		double temp = seconds;
		double quotient = (seconds / 60 / 60 / 24);
		if (quotient > 1)
		{
			str += (int)quotient + "d ";
			temp %= 60 * 60 * 24;
			return str;
		}
		quotient = temp / 60 / 60;
		if (quotient > 1)
		{
			str += (int)quotient + "h ";
			temp %= 60 * 60;
			return str;
		}
		quotient = temp / 60;
		if (quotient > 1)
		{
			str += (int)quotient + "m ";
			temp %= 60;
			return str;
		}
		str += string.Format ("{0:#,0.0}", temp) + "s";
		return str;
	}
	/// <summary>
	/// Takes the high 32 bits of a's IEEE 754 bit pattern, scales their distance from a fixed
	/// offset by b, and writes the result back as the high word with a zero low word. The result is
	/// only an approximation of a raised to b.
	/// </summary>
	public static double PowerA(double a, double b) {
		int tmp = (int)(System.BitConverter.DoubleToInt64Bits(a) >> 32);
		int tmp2 = (int)(b * (tmp - 1072632447) + 1072632447);
		return System.BitConverter.Int64BitsToDouble(((long)tmp2) << 32);
	}
}

public class IdleTime
{
	static bool timeSet = false;
	static System.DateTime dateTime;

	/// <summary>
	/// Reads the HTTP Date header of a web response and parses it as UTC with the invariant
	/// culture; with AssumeUniversal alone, the parsed value is returned in local time.
	/// </summary>
	static System.DateTime GetNistTime()
	{
		try{
			// The URL comes from the IDLE_TIME_URL environment variable when set, and the request
			// waits at most 3333 ms.
			System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create (System.Environment.GetEnvironmentVariable("IDLE_TIME_URL") ?? "http://www.microsoft.com");
			request.Timeout = 3333;

			System.Net.WebResponse response = request.GetResponse ();
			string netResponse 		= response.Headers ["date"];
			response.Close ();

			// string format => ddd, dd MMM yyyy HH:mm:ss 'GMT'
			return System.DateTime.ParseExact (netResponse, "ddd, dd MMM yyyy HH:mm:ss 'GMT'", System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat, System.Globalization.DateTimeStyles.AssumeUniversal);
		}catch(System.Net.WebException e)
		{
			// Only WebException is caught; a missing or malformed Date header throws a different
			// exception that reaches the caller.
			if (e.Status == System.Net.WebExceptionStatus.Timeout) {
				TextScript.ShowTempLabel ("Unable to update dimensional system time!", 2f);
			}
			Debug.Log (e.ToString ());
			// Its year is below the 2000 check in SetTime, which is how a failed request is
			// detected.
			return new System.DateTime (1000, 1, 1);
		}
	}

	public static bool IsChristmas()
	{
		return (dateTime.Month == 12 && dateTime.Day == 25);
	}

	public static bool IsHalloween()
	{
		return (dateTime.Month == 10 && dateTime.Day == 31);
	}

	/// <summary>
	/// Makes up to five blocking attempts. On total failure dateTime keeps the last sentinel, so
	/// the holiday checks return false and SeasonalTimelineNumber returns -1.
	/// </summary>
	public static bool SetTime()
	{
		//try multiple times
		for (int n = 0; n < 5; n++) {
			dateTime = GetNistTime (); 
			if (dateTime.Year > 2000) {
				timeSet = true;
				Debug.Log ("Got DateTime: " + dateTime.ToString ());
				return true;
			}
		}
		timeSet = false;
		Debug.Log ("Unable to retrieve DateTime!");
		return false;
	}

	public static System.DateTime GetTime()
	{
		return dateTime;
	}

	public static bool TimeSet()
	{
		return timeSet;
	}

	/// <summary>
	/// Returns 1000 for month 10 after day 7, and 1001 for all of month 12 or month 11 after day
	/// 26. It returns -1 otherwise, including when no time was set.
	/// </summary>
	public static int SeasonalTimelineNumber()
	{
		if (dateTime.Year < 2000)
			return -1;
		
		if (dateTime.Month == 10 && dateTime.Day > 7)
			return 1000;
		
		if (dateTime.Month == 12 || (dateTime.Month == 11 && dateTime.Day > 26))
			return 1001;

		return -1;
	}
}
