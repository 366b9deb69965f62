/*
 * Stores a value as a mantissa num times GameConst.UNIT_BASE raised to unit, so magnitudes beyond
 * a double's range can be kept, combined and shown. Addition and subtraction first bring both
 * operands to one unit through AdjustToSameUnit. Multiplication and division combine mantissas and
 * units directly, and every result is renormalized by AdjustUnit. The comparison operators are
 * built on the sign and size of Sub's result. For display, a unit of 5 or more maps to a suffix
 * from unitName; smaller units are expanded to a plain double, which gets a localized suffix
 * chosen by powers of ten.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public struct BigNumber
{
	/// <summary>
	/// Mantissa; after AdjustUnit a positive value lies below UNIT_BASE.
	/// </summary>
	public double num;    
	/// <summary>
	/// Exponent in steps of UNIT_BASE, also used as the index into unitName for display.
	/// </summary>
	public int    unit; 

	/// <summary>
	/// One suffix per unit, with index 0 having none; getUnitName clamps units outside the table to
	/// its first or last entry.
	/// </summary>
	public static List<string> unitName = new List<string>()
	{
		""     , "K"      ,"M"      ,"B"      ,"T",        "aa",     "bb",     "cc",     "dd",     "ee",     "ff",     "gg",     "hh",     "ii",     "jj",     "kk",     "ll",     "mm",     "nn"     ,
		"oo"      ,"pp"      ,"qq"      ,"rr"      ,"ss"      ,"tt"      ,"uu"      ,"vv"      ,"ww"      ,"xx"      ,"yy"      ,"zz"      ,"AA"      ,"BB"      ,"CC"      ,"DD"      ,"EE"      ,"FF"      ,"GG"      ,
		"HH"      ,"II"      ,"JJ"      ,"KK"      ,"LL"      ,"MM"      ,"NN"      ,"OO"      ,"PP"      ,"QQ"      ,"RR"      ,"SS"      ,"TT"      ,"UU"      ,"VV"      ,"WW"      ,"XX"      ,"YY"      ,"ZZ"      ,
		"aaa"     ,"bbb"     ,"ccc"     ,"ddd"     ,"eee"     ,"fff"     ,"ggg"     ,"hhh"     ,"iii"     ,"jjj"     ,"kkk"     ,"lll"     ,"mmm"     ,"nnn"     ,"ooo"     ,"ppp"     ,"qqq"     ,"rrr"     ,"sss"     ,
		"ttt"     ,"uuu"     ,"vvv"     ,"www"     ,"xxx"     ,"yyy"     ,"zzz"     ,"AAA"     ,"BBB"     ,"CCC"     ,"DDD"     ,"EEE"     ,"FFF"     ,"GGG"     ,"HHH"     ,"III"     ,"JJJ"     ,"KKK"     ,"LLL"     ,
		"MMM"     ,"NNN"     ,"OOO"     ,"PPP"     ,"QQQ"     ,"RRR"     ,"SSS"     ,"TTT"     ,"UUU"     ,"VVV"     ,"WWW"     ,"XXX"     ,"YYY"     ,"ZZZ"     , "$aa"     , "$bb"     , "$cc"     , "$dd"     , "$ee",
		"$ff"    , "$gg"    , "$hh"    , "$ii"    , "$jj"    , "$kk"    , "$ll"    , "$mm"    , "$nn"    , "$oo"    , "$pp"    , "$qq"    , "$rr"    , "$ss"    , "$tt"    , "$uu"    , "$vv"    , "$ww"    , "$xx"    , "$yy",
		"$zz"    , "$AA"    , "$BB"    , "$CC"    , "$DD"    , "$EE"    , "$FF"    , "$GG"    , "$HH"    , "$II"    , "$JJ"    , "$KK"    , "$LL"    , "$MM"    , "$NN"    , "$OO"    , "$PP"    , "$QQ"    , "$RR"    , "$SS",
		"$TT"    , "$UU"    , "$VV"    , "$WW"    , "$XX"    , "$YY"    , "$ZZ"    ,"$$a"     ,"$$b"     ,"$$c"     ,"$$d"     ,"$$e"     ,"$$f"     ,"$$g"     ,"$$h"     ,"$$i"     ,"$$j"     ,"$$k"     ,"$$l"     ,
		"$$m"     ,"$$n"     ,"$$o"     ,"$$p"     ,"$$q"     ,"$$r"     ,"$$s"     ,"$$t"     ,"$$u"     ,"$$v"     ,"$$w"     ,"$$x"     ,"$$y"     ,"$$z"     ,"$$A"     ,"$$B"     ,"$$C"     ,"$$D"     ,"$$E"     ,
		"$$F"     ,"$$G"     ,"$$H"     ,"$$I"     ,"$$J"     ,"$$K"     ,"$$L"     ,"$$M"     ,"$$N"     ,"$$O"     ,"$$P"     ,"$$Q"     ,"$$R"     ,"$$S"     ,"$$T"     ,"$$U"     ,"$$V"     ,"$$W"     ,"$$X"     ,
		"$$Y"     ,"$$Z"   
	};

	public static BigNumber zero
	{
		get
		{
			
			return new BigNumber(0, 0);
		}
	}

	
	public static BigNumber one
	{
		get
		{
			return new BigNumber(1,0);
		}
	}

	public BigNumber(double numVal, int unitVal = 0)
	{
		num = numVal;
		unit = unitVal;
	}

	/// <summary>
	/// Normalizes in place. A nonzero mantissa smaller than 1 in magnitude is multiplied up only
	/// while unit is positive, so this never pushes unit below 0. A mantissa at or above UNIT_BASE
	/// is divided down. Example: num 0.25 at unit 2 becomes 0.25×UNIT_BASE at unit 1, and this
	/// repeats only if that is still under 1. Zero keeps its unit.
	/// </summary>
	public void AdjustUnit()           
	{
		double value = num;
		int newUnit = unit;
		while (Math.Abs(value)>0 && value > -1 && value < 1)
		{
			if(newUnit<=0)
				break;
			value *= GameConst.UNIT_BASE;
			newUnit--;
		}
		while (value >= GameConst.UNIT_BASE)
		{
			newUnit++;
			value /= GameConst.UNIT_BASE;
		}
		num = value;
		unit = newUnit;
	}

	/// <summary>
	/// Normalizes copies of both inputs. It then divides the lower-unit mantissa by UNIT_BASE and
	/// raises its unit until the two units match, so any precision lost falls on the smaller
	/// operand. The inputs are passed by in and are left unchanged.
	/// </summary>
	public static void AdjustToSameUnit(in BigNumber num1, in BigNumber num2, out BigNumber outNum1, out BigNumber outNum2) 
	{
		outNum1 = num1;
		outNum1.AdjustUnit();
		outNum2 = num2;
		outNum2.AdjustUnit();
		if (outNum1.unit == outNum2.unit)
		{
			return;
		}
		while (outNum1.unit>outNum2.unit)
		{
			outNum2.num /= GameConst.UNIT_BASE;
			outNum2.unit++;
			if (outNum1.unit == outNum2.unit)
			{
				return;
			}
		}
		while (outNum1.unit < outNum2.unit)
		{
			outNum1.num /= GameConst.UNIT_BASE;
			outNum1.unit++;
			if (outNum1.unit == outNum2.unit)
			{
				return;
			}
		}
	}

	public static BigNumber operator +(BigNumber a, BigNumber b) 
	{
		return Add(a,b);
	}
	public static BigNumber operator -(BigNumber a, BigNumber b) 
	{
		return Sub(a,b);
	}
	public static BigNumber operator *(BigNumber a, BigNumber b) 
	{
		return Mult(a,b);
	}
	public static BigNumber operator *(BigNumber a, double b) 
	{
		return Mult(a,b);
	}
	public static BigNumber operator /(BigNumber a, BigNumber b) 
	{
		return Div(a,b);
	}
	public static BigNumber operator /(BigNumber a, double b) 
	{
		return Div(a,b);
	}
	
	/// <summary>
	/// Equality and the ordering operators below all subtract the two values and inspect the
	/// mantissa of the result, whose sign is the sign of the difference.
	/// </summary>
	public static bool operator == (BigNumber lhs, BigNumber rhs)
	{
		return Math.Abs(Sub(lhs, rhs).num) < double.Epsilon;
	}
	
	public static bool operator != (BigNumber lhs, BigNumber rhs)
	{
		return Math.Abs(Sub(lhs, rhs).num) > double.Epsilon;
	}
	
	public static bool operator >(BigNumber lhs, BigNumber rhs)
	{
		return Sub(lhs, rhs).num > 0;
	}
	
	public static bool operator <(BigNumber lhs, BigNumber rhs)
	{
		return Sub(lhs, rhs).num < 0;
	}

	public static bool operator >=(BigNumber lhs, BigNumber rhs)
	{
		return lhs > rhs || lhs == rhs;
	}

	public static bool operator <=(BigNumber lhs, BigNumber rhs)
	{
		return lhs < rhs || lhs == rhs;
	}
	
	/// <summary>
	/// Aligns the units, adds the mantissas at that unit, then renormalizes, carrying into the next
	/// unit when the sum reaches UNIT_BASE.
	/// </summary>
	public static BigNumber Add(BigNumber num1, BigNumber num2)  
	{
		BigNumber outNum1;
		BigNumber outNum2;

		AdjustToSameUnit(num1,num2,out outNum1,out outNum2);

		BigNumber temp = new BigNumber(outNum1.num + outNum2.num, outNum1.unit);   
		
		temp.AdjustUnit();

		return temp;
	}

	public static BigNumber Sub(BigNumber num1, BigNumber num2)  
	{
		BigNumber n1;
		BigNumber n2;
		AdjustToSameUnit(num1,num2,out n1,out n2);

		BigNumber temp = new BigNumber(n1.num - n2.num, n1.unit);   
		temp.AdjustUnit();

		return temp;
	}

	public static BigNumber Mult(BigNumber num1, double rawNum)
	{
		return Mult(num1,new BigNumber(rawNum,0));
	}
	
	/// <summary>
	/// Multiplies mantissas and adds units, since (a·Bᵐ)(b·Bⁿ) = ab·Bᵐ⁺ⁿ with B = UNIT_BASE;
	/// AdjustUnit then carries any product at or above UNIT_BASE.
	/// </summary>
	public static BigNumber Mult(BigNumber num1, BigNumber num2)  
	{
		BigNumber temp = new BigNumber(num1.num * num2.num, num1.unit + num2.unit);
		
		temp.AdjustUnit();
		return temp;
	}

	public static BigNumber Div(BigNumber num1, double rawNum)
	{
		return Div(num1,new BigNumber(rawNum,0));
	}
	
	/// <summary>
	/// A divisor whose mantissa is below double.Epsilon in magnitude counts as zero. That case is
	/// logged and returns a sentinel of double.MaxValue at unit int.MaxValue instead of throwing.
	/// </summary>
	public static BigNumber Div(BigNumber num1, BigNumber num2)  
	{
		if (Math.Abs(num2.num) < double.Epsilon)
		{
			Debug.Log("[BigNumber] divider is zero");
			return new BigNumber(double.MaxValue, int.MaxValue);
		}
		
		var tempNum = num1.num / num2.num;
		var tempUnit = num1.unit - num2.unit;
		
		for (; tempUnit < 0; tempUnit++)
		{
			tempNum /= GameConst.UNIT_BASE;
		}

		BigNumber temp1 = new BigNumber(tempNum,tempUnit);
		
		temp1.AdjustUnit();

		return temp1;
	}

	/// <summary>
	/// Raises by repeated multiplication, making powNum−1 calls to Mult; for example, powNum 3
	/// gives num·num·num. A negative exponent is logged and yields one, as does 0.
	/// </summary>
	public static BigNumber Pow(BigNumber num, int powNum)
	{
		if (powNum < 0)
		{
			Debug.Log("[BigNumber] pow num is less than 0");
			return one;
		}
		if (powNum == 0)
		{
			return one;
		}

		var temp = num;
		
		if (powNum == 1)
		{
			return temp;
		}
		
		for (var i = 2; i <= powNum; i++)
		{
			temp = Mult(temp,num);
		}
		
		return temp;
	}

	/// <summary>
	/// Computes log10 of the whole value as log10(mantissa) plus unit·log10(UNIT_BASE), then
	/// divides by log10(base) to change the base. Aligning with the base rescales the mantissa and
	/// unit of num together, which leaves that sum unchanged.
	/// </summary>
	public static BigNumber Log(BigNumber num, double baseNumValue)
	{
		var baseNum = new BigNumber(baseNumValue,0);
		
		BigNumber newNum;
		BigNumber newBaseNum;
		
		AdjustToSameUnit(num, baseNum, out newNum, out newBaseNum);
		
		var tempNum = (Math.Log10(newNum.num) + Math.Log10(GameConst.UNIT_BASE) * newNum.unit) / Math.Log10(baseNumValue);

		var temp = new BigNumber(tempNum,0);

		temp.AdjustUnit();
		return temp;
	}

	/// <summary>
	/// Uses the same decomposition as Log, but as a plain double, so the result stays finite for
	/// units whose full value would overflow.
	/// </summary>
	public static double Log10(BigNumber num)
	{
		return Math.Log10(num.num) + num.unit*Math.Log10(GameConst.UNIT_BASE);
	}

	/// <summary>
	/// Halves the unit and takes the square root of the mantissa; an odd unit drops half a step,
	/// which multiplying by √UNIT_BASE restores. Example: unit 3 gives rootUnit 1 and √num·√B,
	/// since √(num·B³) = √num·√B·B.
	/// </summary>
	public static BigNumber Sqrt(BigNumber num)
	{
		double rootNum = Math.Sqrt(num.num);
		int rootUnit = num.unit / 2;

		if (num.unit % 2 != 0)
		{
			rootNum *= Math.Sqrt(GameConst.UNIT_BASE);
		}

		BigNumber temp =new BigNumber(rootNum,rootUnit);
		
		temp.AdjustUnit();
		return temp;
	}

	/// <summary>
	/// Multiplies by UNIT_BASE once per unit; large units overflow to infinity, and a unit of 0 or
	/// below returns num as it is.
	/// </summary>
	public double ToDouble()
	{
		double value = num;
		for (int i = 0; i < unit; i++)
		{
			value *= GameConst.UNIT_BASE;
		}
		
		return value;
	}

	public string GetUnitName()
	{
		return getUnitName(unit);
	}
	
	public static string getUnitName(int unit)
	{

		if (unit > unitName.Count - 1)
		{
			unit = unitName.Count - 1;
		}
		else if (unit < 0)
		{
			unit = 0;
		}

		return unitName[unit];
	}

	public string ToLocalizedString()
	{
		return GetChsShowCount() + GetChsUnitName();
	}

	public string GetChsUnitName()
	{
		return getChsUnitName(num, unit);
	}
	
	/// <summary>
	/// From unit 5 upward the suffix comes from the table. Below that, the value is expanded, and
	/// the suffix is none under 10⁴, MONEY_UNIT_10K under 10⁸, MONEY_UNIT_100M under 10¹², and
	/// otherwise MONEY_UNIT_1T.
	/// </summary>
	public static string getChsUnitName(double num, int unit)
	{
		if (unit >= 5)
		{
			return getUnitName(unit);
		}

		for (; unit > 0; unit--)
		{
			num *= GameConst.UNIT_BASE;
		}

		if (num < 10000)
		{
			return "";
		}

		if (num < 100000000)
		{
			return Belsaro.Lang.Get("MONEY_UNIT_10K");
		}

		if (num < 1000000000000)
		{
			return Belsaro.Lang.Get("MONEY_UNIT_100M");
		}

		return Belsaro.Lang.Get("MONEY_UNIT_1T");
	}

	public string GetChsShowCount()
	{
		return getChsShowCount(num, unit);
	}
	
	/// <summary>
	/// Uses the same thresholds as getChsUnitName so the number matches its suffix. Example: num
	/// 123456 at unit 0 is divided by 10⁴ into 12.3456 and shown as 12.345. Scaled values above
	/// 1000 keep two decimals.
	/// </summary>
	public static string getChsShowCount(double num, int unit)
	{
		if (unit >= 5)
		{
			return remainDot3Sits(num);
		}

		for (; unit > 0; unit--)
		{
			num *= GameConst.UNIT_BASE;
		}

		double temp = num;
		
		if (num < 10000)
		{
			temp = num;
		}
		else if (num < 100000000)
		{
			temp = num / 10000;
		}
		else if (num < 1000000000000)
		{
			temp = num / 100000000;
		}
		else
		{
			temp = num / 1000000000000;
		}

		if (temp > 1000)
		{
			return remainDot2Sits(temp);
		}
		
		return remainDot3Sits(temp);
	}


	/// <summary>
	/// Truncates to two decimals without rounding. Appending zeros makes the text reach index+3
	/// characters, so 1.5 becomes "1.500" and then "1.50". Text with no '.' is returned whole.
	/// </summary>
	public static string remainDot2Sits(double num)
	{
		var s = num.ToString();
		var index = s.IndexOf('.');
		if (index == -1)
		{
			return num.ToString();
		}

		s = string.Format("{0}00", num);

		return s.Substring(0,index + 3);
	}
	
	/// <summary>
	/// Same truncation as remainDot2Sits, but to three decimals, padding with three zeros.
	/// </summary>
	public static string remainDot3Sits(double num)
	{
		var s = num.ToString();
		var index = s.IndexOf('.');
		if (index == -1)
		{
			return num.ToString();
		}

		s = string.Format("{0}000", num);
		return s.Substring(0,index + 4);
	}
}
