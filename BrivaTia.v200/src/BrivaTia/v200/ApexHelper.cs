/*
 * Extension and static helpers for instrument data: they check that a string starts with a letter
 * and uses only an allowed character set, parse timestamp strings into Local DateTime values, and
 * turn packed time-zone offsets into labels. They also check a username and password against the
 * instrument's user list and pick a sample's time from its partial, preset, recipe or
 * certification settings. No state is shared between the methods.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using BrivaTia.Helper;
using BrivaTia.v200.Concretes;

namespace BrivaTia.v200
{
	public static class ApexHelper
	{
		/// <summary>
		/// Returns false for null or whitespace input, or when the first character is not an ASCII
		/// letter; otherwise every character must be a letter, digit or one of the listed symbols.
		/// </summary>
		public static bool CheckValidChars(this string s)
		{
			if (string.IsNullOrWhiteSpace(s))
			{
				return false;
			}

			Regex regex = new Regex("[a-zA-Z]");
			if (!regex.IsMatch(s[0].ToString()))
			{
				return false;
			}

			string value = "\\[\\]\\{\\}#%\\^\\*\\+=_\\\\\\|~<>";
			string value2 = "\\-/:;\\(\\)\\$&@\\?!\"'";
			// The space character is not in the class, so any embedded space fails, as in "ab c".
			Regex regex2 = new Regex("^[a-zA-Z0-9" + value + value2 + "]*$");
			if (!regex2.IsMatch(s))
			{
				return false;
			}

			return true;
		}

		public static DateTime ConvertApexDateTime(this string s)
		{
			// Trim('Z') removes a trailing Z, and SpecifyKind only relabels the parsed clock time
			// as Local without shifting it, so "T10:00:00Z" stays 10:00.
			return DateTime.SpecifyKind(DateTime.Parse(s.Trim('Z'), CultureInfo.InvariantCulture), DateTimeKind.Local);
		}

		public static DateTime ConvertApexDateTime(this Sample s)
		{
			return DateTime.SpecifyKind(DateTime.Parse(s.timestamp.Trim('Z'), CultureInfo.InvariantCulture),
				DateTimeKind.Local);
		}

		/// <summary>
		/// The value packs hours and minutes as hours*100+minutes, so 545 gives "UTC+05:45" and
		/// -930 gives "UTC-09:30"; any unlisted value gives "Unknown".
		/// </summary>
		public static string GetTimeZoneFromRaw(int value)
		{
			switch (value)
			{
				case -1200: return "UTC-12:00 (AoE)";
				case -1100: return "UTC-11:00 (NST)";
				case -1000: return "UTC-10:00 (HAST)";
				case -930: return "UTC-09:30 (MART)";
				case -900: return "UTC-09:00 (AKST)";
				case -800: return "UTC-08:00 (PST)";
				case -700: return "UTC-07:00 (MST)";
				case -600: return "UTC-06:00 (CST)";
				case -500: return "UTC-05:00 (EST)";
				case -400: return "UTC-04:00 (AST)";
				case -330: return "UTC-03:30 (NST)";
				case -300: return "UTC-03:00 (AT)";
				case -200: return "UTC-02:00 (WGST)";
				case -100: return "UTC-01:00 (EGT)";
				case 0: return "UTC+00:00 (GMT)";
				case 100: return "UTC+01:00 (CET)";
				case 200: return "UTC+02:00 (EET)";
				case 300: return "UTC+03:00 (FET)";
				case 330: return "UTC+03:30 (IRST)";
				case 400: return "UTC+04:00 (GST)";
				case 430: return "UTC+04:30 (AFT)";
				case 500: return "UTC+05:00 (PKT)";
				case 530: return "UTC+05:30 (IST)";
				case 545: return "UTC+05:45 (NPT)";
				case 600: return "UTC+06:00 (BTT)";
				case 630: return "UTC+06:30 (MMT)";
				case 700: return "UTC+07:00 (ICT)";
				case 800: return "UTC+08:00 (CST)";
				case 830: return "UTC+08:30 (PYT)";
				case 845: return "UTC+08:45 (ACWST)";
				case 900: return "UTC+09:00 (JST)";
				case 930: return "UTC+09:30 (ACT)";
				case 1000: return "UTC+10:00 (AET)";
				case 1030: return "UTC+10:30 (LHST)";
				case 1100: return "UTC+11:00 (NFT)";
				case 1200: return "UTC+12:00 (ANAST)";
				case 1245: return "UTC+12:45 (CHAST)";
				case 1300: return "UTC+13:00 (WST)";
				case 1400: return "UTC+14:00 (LINT)";
				default: return "Unknown";
			}
		}

		public static bool ValidUser(GalriNorInstrument instrument, string username, string password)
		{
			// This blocks on the GetUsers task and checks only the first user whose name matches
			// exactly; with no match, FirstOrDefault yields false.
			return (from user in instrument.GetUsers(false, 0, false).Result
				where user.username.Equals(username)
				select GalriNorPasswords.CheckPassword(user, password)).FirstOrDefault();
		}

		public static int GetSampleTime(this SimplifiedSample sample)
		{
			// An actual time stored in partial takes priority over the configured one.
			if (sample.partial?.sampleTime != null)
				return (int) sample.partial.sampleTime;
			return sample.GetIntendedSampleTime();
		}

		public static int GetIntendedSampleTime(this SimplifiedSample sample)
		{
			// The sources are tried in the order preset, recipe, then certification; if none sets
			// sampleTime, the result is 0.
			if (sample.preset?.sampleParam?.sampleTime != null)
				return (int) sample.preset.sampleParam.sampleTime;
			if (sample.recipe?.sampleParam?.sampleTime != null)
				return (int) sample.recipe.sampleParam.sampleTime;
			if (sample.certification?.sampleParam?.sampleTime != null)
				return (int) sample.certification.sampleParam.sampleTime;
			return default;
		}

		private static List<int> CreateLocationList(int start, int count = 20)
		{
			List<int> result = new List<int>();
			// This builds up to count consecutive numbers and drops any that are 1000 or more, so
			// start 990 gives 990 through 999 (ten items).
			for (int i = 0; i < count; i++)
				if (start + i < 1000)
					result.Add(start + i);
			return result;
		}
	}
}
