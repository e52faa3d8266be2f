/*
 * Decides adulthood against a fixed threshold of 18, either from a given age or from a birthday
 * measured against the local clock.
 */
using System;

namespace Models
{
	public static class AgeHelper 
    {
        public const int MinAdultAge = 18;

        public static bool IsAdult(int age)
        {
            return age >= MinAdultAge;
        }

        public static bool IsAdult(DateTime birthday)
        {
            return GetAgeByBirthday(birthday) >= MinAdultAge;
        }

        public static int GetAgeByBirthday(DateTime birthday)
        {
            DateTime now = DateTime.Now;
            int age = now.Year - birthday.Year;
            // Drops one year while this year's birthday is still ahead; a birthday in the future
            // clamps the age to 0.
            if (now.Month < birthday.Month || (now.Month == birthday.Month && now.Day < birthday.Day))
            {
                age--;
            }
            return age >= 0 ? age : 0;
        }
    }
}
