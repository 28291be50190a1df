/*
 * Loads a table from integer codes to two coordinates and a flag out of an embedded resource once,
 * in the static constructor, before any member runs. GetLocation returns one entry by code, and
 * FindNearest scans every entry for the one closest to given coordinates. After loading the table
 * is only read.
 */
using System;
using System.Reflection;
using System.IO;
using System.Collections.Generic;

namespace com.oblania.API.Utilities.LocationUtility
{
    public class LocationUtility
    {
        /// <summary>
        /// 市区町村コード　緯度 経度 市区町村
        /// </summary>
        private static readonly Dictionary<int, Tuple<double, double, bool>> locations = new Dictionary<int, Tuple<double, double, bool>>();

        static LocationUtility()
        {
            Assembly assembly = typeof(LocationUtility).GetTypeInfo().Assembly;
            Stream stream = assembly.GetManifestResourceStream(typeof(LocationUtility).Namespace + ".data.ka");
            using (BinaryReader br = new BinaryReader(stream))
            {
                // Each record is 21 bytes: a 4-byte int, two 8-byte doubles and a 1-byte bool, so
                // a 210-byte stream holds 10 records and trailing bytes short of a record are
                // skipped.
                long l = stream.Length / (4 + 8 + 8 + 1);
                for (long i = 0; i < l; i++)
                {
                    int location = br.ReadInt32();
                    double latitude = br.ReadDouble();
                    double longitude = br.ReadDouble();
                    bool isCity = br.ReadBoolean();
                    // Dictionary.Add throws on a repeated code, which fails type initialization.
                    locations.Add(location, new Tuple<double, double, bool>(latitude, longitude, isCity));
                }
            }
        }

        public static void GetLocation(int location, out double latitude, out double longitude, out bool isCity)
        {
            // An unknown code throws rather than returning default values.
            if (!locations.ContainsKey(location))
            {
                throw new ArgumentException();
            }
            Tuple<double, double, bool> info = locations[location];
            latitude = info.Item1;
            longitude = info.Item2;
            isCity = info.Item3;
        }

        public static int FindNearest(double zetudo, double keido)
        {
            // Returned unchanged when the table is empty.
            int lowerloc = 78613;
            double lowerdis = double.MaxValue;
            foreach (KeyValuePair<int, Tuple<double, double, bool>> s in locations)
            {
                // Squared difference keeps the same ranking as distance without a square root;
                // strict < keeps the first entry enumerated on a tie.
                double dis = (s.Value.Item1 - zetudo) * (s.Value.Item1 - zetudo) + (s.Value.Item2 - keido) * (s.Value.Item2 - keido);
                if (dis < lowerdis)
                {
                    lowerdis = dis;
                    lowerloc = s.Key;
                }
            }
            return lowerloc;
        }
    }
}
