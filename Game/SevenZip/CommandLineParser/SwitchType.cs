using System;
using SevenZip.CommandLineParser;

namespace SevenZip.CommandLineParser

{
	/// <summary>

	/// This enumeration is used in 'SwitchForm' structure.

	/// </summary>

public enum SwitchType

	{

		/// <summary>

		/// Simple switch type. 

		/// It can be '-' character, that means switch is present
		/// or it can be character that is not related to number,
		/// For example: "-r", "-h". 

		/// Simple switch can be defaulted to "+" or "-".
		/// </summary>

		Simple,

		/// <summary>
		/// Switch that may be followed by a '-' character, for example "-r-".
		/// </summary>
		PostMinus,

		/// <summary>

		/// String swith is always with Parameter.
		/// For example: "-mx9".
		/// 'mx' - is string switch.
		/// '9' - is parameter.
		/// </summary>

		LimitedPostString,

		/// <summary>

		/// Unlimited post string.
		/// For example: "-stsmyFolder".
		/// 'sts' - is string switch.
		/// "myFolder" - is parameter.
		/// </summary>

		UnLimitedPostString,

		/// <summary>

		/// Post character.
		/// For example: "-t7z".
		/// 't' - is char switch.
		/// '7z' - is parameter.
		/// </summary>

		PostChar
	}
}
