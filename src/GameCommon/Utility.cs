/*
 * Converts text to int, uint, float, bool, string or an enum. Each method returns the given
 * default when the text is null or empty, and otherwise hands the text to Convert or Enum.Parse,
 * which throw on malformed numbers, booleans or names. StringToGeneral picks one of these by the
 * type argument.
 */
using System;

namespace GameCommon
{
	public static class Utility
	{
		public static int StringToInt32(string val, int defaultVal = 0)
		{
			if(string.IsNullOrEmpty(val))
			{
				return defaultVal;
			}
			else
			{
				return Convert.ToInt32(val);
			}
		}
		public static uint StringToUInt32(string val, uint defaultVal = 0)
		{
			if(string.IsNullOrEmpty(val))
			{
				return defaultVal;
			}
			else
			{
				return Convert.ToUInt32(val);
			}
		}
		public static float StringToSingle(string val, float defaultVal = 0)
		{
			if(string.IsNullOrEmpty(val))
			{
				return defaultVal;
			}
			else
			{
				// Convert.ToSingle reads the text with the current culture's number format.
				return Convert.ToSingle(val);
			}
		}
		public static string StringToString(string val, string defaultVal = "")
		{
			if(string.IsNullOrEmpty(val))
			{
				return defaultVal;
			}
			else
			{
				return Convert.ToString(val);
			}

		}
		public static bool StringToBoolean(string val, bool defaultVal = false)
		{
			if(string.IsNullOrEmpty(val))
			{
				return defaultVal;
			}
			else
			{
				return Convert.ToBoolean(val);
			}
		}
		public static T StringToEnum<T>(string val, T defaultVal = default(T))
		{
			if (string.IsNullOrEmpty(val))
			{
				return defaultVal;
			}
			else
			{
				// Case is ignored, and a numeric string such as "3" is accepted even when no
				// member has that value; unknown names throw ArgumentException.
				return (T)Enum.Parse(typeof(T), val, true);
			}
		}
		/// <summary>
		/// Only int, uint, float, bool and string are handled, and any other T, enums included,
		/// throws NotSupportedException. The result is boxed and then unboxed as T, which works
		/// because each branch yields exactly that type.
		/// </summary>
		public static T StringToGeneral<T>(string val, T defaultVal = default(T))
		{
			object t_defaultVal = defaultVal;
			object t_val = null;
			Type type = typeof (T);
			if (type == typeof(int))
			{
				t_defaultVal = defaultVal;
				t_val = StringToInt32(val, (int)t_defaultVal);
			}else if (type == typeof(uint))
			{
				t_defaultVal = defaultVal;
				t_val = StringToUInt32(val, (uint)t_defaultVal);
			}else if (type == typeof(float))
			{
				t_defaultVal = defaultVal;
				t_val = StringToSingle(val, (float)t_defaultVal);
			}else if (type == typeof(bool))
			{
				t_defaultVal = defaultVal;
				t_val = StringToBoolean(val, (bool)t_defaultVal);
			}
			else if (type == typeof(string))
			{
				t_defaultVal = defaultVal;
				t_val = StringToString(val, (string)t_defaultVal);
			}
			else
			{
				throw new NotSupportedException(string.Format("Not Support Type: {0} Convert!", type.Name));
			}
			return (T)t_val;
		}
	}
}
