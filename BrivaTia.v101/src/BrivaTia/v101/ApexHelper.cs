/*
 * Static helpers for an instrument client. They check credentials against the instrument's user
 * list, validate typed text, parse instrument timestamps, map a packed UTC offset to a label and
 * build a "max" configuration. BuildMaxConfig is the entry point for the last of these. It fetches
 * raw config 0 and passes it to CreateMaxConfig, which keeps only the template room and recipe. It
 * then generates 50 rooms and two recipes per room through CreateLocationList and CreateRecipe.
 * The instrument's CleanConfig runs on the result. The credential checks read GetUsers().Result,
 * so they block the calling thread until the user list arrives.
 */
using BrivaTia.v101.Concretes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace BrivaTia.v101
{
    public static class ApexHelper
    {
        public static bool AdminUser(GalriNorInstrument instrument, String username, String password)
        {
            // Usernames are matched with case-sensitive Equals, and each match is projected to
            // "password checks out and user is admin". FirstOrDefault keeps the first match's
            // result, or false when no user has that name.
            return instrument.GetUsers().Result.Where((user) =>
            {
                return user.username.Equals(username);
            }).Select((user) =>
            {
                return GalriNorPasswords.CheckPassword(user, password) && user.admin;
            }).FirstOrDefault();
        }

        public static async Task<InstrumentConfig> BuildMaxConfig(this GalriNorInstrument i)
        {
            // ConfigureAwait(false) lets the rest of the method continue on any thread.
            // CleanConfig must run after CreateMaxConfig so that it sees the generated rooms and
            // recipes.
            var maxConfig = CreateMaxConfig(await i.GetConfigRaw(0).ConfigureAwait(false));
            i.CleanConfig(maxConfig);
            return maxConfig;
        }

        public static bool CheckValidChars(this string s)
        {
            // Null, empty or whitespace-only input is rejected before s[0] is read.
            if (string.IsNullOrWhiteSpace(s))
            {
                return false;
            }
            var charAllowed = new Regex("[a-zA-Z]");
            // The first character must be an ASCII letter, so "1abc" or "-x" returns false.
            if (!charAllowed.IsMatch(s[0].ToString())) { return false; }

            // These strings are spliced into a character class, so characters such as brackets,
            // caret, backslash and hyphen are escaped to stand for themselves.
            var bracketChars = "\\[\\]\\{\\}#%\\^\\*\\+=_\\\\\\|~<>";
            var symbolChars = "\\-/:;\\(\\)\\$&@\\?!\"'";
            var baseChars = "a-zA-Z0-9";
            // Anchored with ^ and $, so every character must come from the class. The class holds
            // no space, so "Room 1" fails.
            var validInput = new Regex("^[" + baseChars + bracketChars + symbolChars + "]*$");
            if (!validInput.IsMatch(s))
            {
                return false;
            }
            return true;
        }

        public static DateTime ConvertApexDateTime(this string s)
        {
            // Trim('Z') strips Z from both ends before an invariant-culture parse. SpecifyKind
            // then labels the result Local without shifting the clock, so a stamp reading 10:00Z
            // stays 10:00.
            return DateTime.SpecifyKind(DateTime.Parse(s.Trim('Z'), CultureInfo.InvariantCulture), DateTimeKind.Local);
        }

        public static DateTime ConvertApexDateTime(this Sample s)
        {
            // Same parsing as the string overload, applied to the sample's timestamp field.
            return DateTime.SpecifyKind(DateTime.Parse(s.timestamp.Trim('Z'), CultureInfo.InvariantCulture), DateTimeKind.Local);
        }

        /// <summary>
        /// The value packs the offset as hours times 100 plus minutes, with the sign on the whole.
        /// So -930 means UTC-09:30 and 545 means UTC+05:45. Any code not listed returns "Unknown".
        /// </summary>
        public static string GetTimeZoneFromRaw(int value)
        {
            switch (value)
            {
                case -1200:
                    return "UTC-12:00 (AoE)";
                case -1100:
                    return "UTC-11:00 (NST)";
                case -1000:
                    return "UTC-10:00 (HAST)";
                case -930:
                    return "UTC-09:30 (MART)";
                case -900:
                    return "UTC-09:00 (AKST)";
                case -800:
                    return "UTC-08:00 (PST)";
                case -700:
                    return "UTC-07:00 (MST)";
                case -600:
                    return "UTC-06:00 (CST)";
                case -500:
                    return "UTC-05:00 (EST)";
                case -400:
                    return "UTC-04:00 (AST)";
                case -330:
                    return "UTC-03:30 (NST)";
                case -300:
                    return "UTC-03:00 (AT)";
                case -200:
                    return "UTC-02:00 (WGST)";
                case -100:
                    return "UTC-01:00 (EGT)";
                case 000:
                    return "UTC+00:00 (GMT)";
                case 100:
                    return "UTC+01:00 (CET)";
                case 200:
                    return "UTC+02:00 (EET)";
                case 300:
                    return "UTC+03:00 (FET)";
                case 330:
                    return "UTC+03:30 (IRST)";
                case 400:
                    return "UTC+04:00 (GST)";
                case 430:
                    return "UTC+04:30 (AFT)";
                case 500:
                    return "UTC+05:00 (PKT)";
                case 530:
                    return "UTC+05:30 (IST)";
                case 545:
                    return "UTC+05:45 (NPT)";
                case 600:
                    return "UTC+06:00 (BTT)";
                case 630:
                    return "UTC+06:30 (MMT)";
                case 700:
                    return "UTC+07:00 (ICT)";
                case 800:
                    return "UTC+08:00 (CST)";
                case 830:
                    return "UTC+08:30 (PYT)";
                case 845:
                    return "UTC+08:45 (ACWST)";
                case 900:
                    return "UTC+09:00 (JST)";
                case 930:
                    return "UTC+09:30 (ACT)";
                case 1000:
                    return "UTC+10:00 (AET)";
                case 1030:
                    return "UTC+10:30 (LHST)";
                case 1100:
                    return "UTC+11:00 (NFT)";
                case 1200:
                    return "UTC+12:00 (ANAST)";
                case 1245:
                    return "UTC+12:45 (CHAST)";
                case 1300:
                    return "UTC+13:00 (WST)";
                case 1400:
                    return "UTC+14:00 (LINT)";
                default:
                    return "Unknown";
            }
        }

        public static bool ValidUser(GalriNorInstrument instrument, String username, String password)
        {
            // Same lookup as AdminUser but without the admin requirement. A name with no match
            // yields false.
            return instrument.GetUsers().Result.Where((user) =>
            {
                return user.username.Equals(username);
            }).Select((user) =>
            {
                return GalriNorPasswords.CheckPassword(user, password);
            }).FirstOrDefault();
        }

        /// <summary>
        /// Returns consecutive numbers from start to start+count-1, dropping any value of 1000 or
        /// more. For start 981 that gives 981 to 999, 19 entries.
        /// </summary>
        private static List<int> CreateLocationList(int start, int count = 20)
        {
            var l = new List<int>();
            for (var i = 0; i < count; ++i)
            {
                if (start + i < 1000)
                {
                    l.Add(start + i);
                }
            }
            return l;
        }

        // this is useful helper code to create the maxconfig with the driver
        private static InstrumentConfig CreateMaxConfig(InstrumentConfig config)
        {
            // Filter only "No Rooms" and "No Recipe" providing a full clean slate
            config.Rooms = config.Rooms.Where((r) => { return r.Name == "No Room"; }).ToList();
            // Only exact-name matches survive, so every generated room and recipe is based on
            // these entries.
            config.Recipes = config.Recipes.Where((r) => { return r.name == "No Recipe"; }).ToList();

            Room baseRoom = null;
            Recipe baseRecipe = null;
            // The first surviving entry becomes the template, and it stays null when none
            // remained.
            if (config.Rooms.Count > 0) { baseRoom = config.Rooms[0]; }
            if (config.Recipes.Count > 0) { baseRecipe = config.Recipes[0]; }

            foreach(var loc in config.Locations)
            {
                // Names are zero-padded to three digits, so location 7 becomes "Location 007".
                loc.name = String.Format("Location {0:d3}", loc.locationNumber);
            }

            for (var roomNumber = 1; roomNumber <= 50; ++roomNumber)
            {
                // Room n owns locations (n-1)*20+1 through n*20, so room 3 gets 41 to 60. Room 50
                // gets only 981 to 999 because of the cap.
                var locations = CreateLocationList((roomNumber - 1) * 20 + 1);
                var newRoom = Room.Create(baseRoom);
                // Room n references recipes 2n-1 and 2n, so room 3 uses 5 and 6.
                var recipeBaseNumber = roomNumber * 2 - 1;
                if (newRoom != null)
                {
                    newRoom.Name = String.Format("Room {0:d3}", roomNumber);
                    newRoom.Type = "userGenerated";
                    newRoom.Recipes = new List<int>() { recipeBaseNumber, recipeBaseNumber + 1 };
                    newRoom.RoomNumber = roomNumber;
                    newRoom.Locations = new System.Collections.ObjectModel.ObservableCollection<int>(locations);
                }
                // Existing locations in this room's range are tagged with the room number whether
                // or not newRoom was created.
                foreach (var l in config.Locations.Where((r) => { return locations.Contains(r.locationNumber); }))
                {
                    l.roomNumber = roomNumber;
                }
                config.Rooms.Add(newRoom);

                if (baseRecipe != null)
                {
                    // The first ten locations go to the odd recipe and the rest to the even one,
                    // so room 50's second recipe gets 991 to 999. No recipes are added when no "No
                    // Recipe" template survived.
                    config.Recipes.Add(CreateRecipe(baseRecipe, locations.Take(10).ToList(), roomNumber, recipeBaseNumber));
                    config.Recipes.Add(CreateRecipe(baseRecipe, locations.Skip(10).ToList(), roomNumber, recipeBaseNumber + 1));
                }
            }

            return config;
        }

        private static Recipe CreateRecipe(Recipe baseRecipe, List<int> locations,
          int roomNumber, int recipeNumber)
        {
            // Each recipe is created from the template, then its name, number, room and locations
            // are set. sampleCycles is forced to 1.
            var recipe = Recipe.Create(baseRecipe);
            recipe.name = String.Format("Recipe {0:d3}", recipeNumber);
            recipe.type = "userGenerated";
            recipe.recipeNumber = recipeNumber;
            recipe.roomNumber = roomNumber;
            recipe.locations = locations;
            recipe.sampleParam.sampleCycles = 1;
            return recipe;
        }
    }
}
