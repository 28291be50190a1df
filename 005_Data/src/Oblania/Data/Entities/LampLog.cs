/*
 * Holds one snapshot of a lamp's telemetry readings, tied to its lamp and location, for JSON
 * exchange. ToRelativeTime turns the record's UpdatedAt into an English phrase such as "about an
 * hour ago" or "3 days from now".
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Oblania.Data.Entities
{
    /// <summary>
    /// OptIn serialization means only members marked JsonProperty are written or read, so unmarked
    /// members never appear in the JSON.
    /// </summary>
    [JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class LampLog : UpdatableItem, ILocatable
    {
        public const string Identifier = "LampLog";

        private Lamp _lamp;
        private Location _location;
        private int _intensity;
        private int _whiteLevel;
        private int _isOn;
        private int _vb;
        private byte[] _idac;
        private byte[] _gdac;
        private int _pll_lock;
        private double _ptat;
        private int _powerCycleCount;
        private int _cumulativeOnTime;
        private int _cumulativeWattHours;
        private double _chromaticityX;
        private double _chromaticityY;

        [JsonProperty("lamp")]
        public virtual Lamp Lamp
        {
            get { return _lamp; }
            set { _lamp = value; }
        }

        [JsonProperty("location")]
        public virtual Location Location
        {
            get { return _location; }
            set { _location = value; }
        }

        [JsonProperty("intensity")]
        public virtual int Intensity
        {
            get { return _intensity; }
            set { _intensity = value; }
        }

        [JsonProperty("white_level")]
        public virtual int WhiteLevel
        {
            get { return _whiteLevel; }
            set { _whiteLevel = value; }
        }

        [JsonProperty("is_on")]
        public virtual int IsOn
        {
            get { return _isOn; }
            set { _isOn = value; }
        }

        [JsonProperty("vb")]
        public virtual int Vb
        {
            get { return _vb; }
            set { _vb = value; }
        }

        [JsonProperty("idac")]
        public virtual byte[] Idac
        {
            get { return _idac; }
            set { _idac = value; }
        }

        [JsonProperty("gdac")]
        public virtual byte[] Gdac
        {
            get { return _gdac; }
            set { _gdac = value; }
        }

        [JsonProperty("pll_lock")]
        public virtual int PllLock
        {
            get { return _pll_lock; }
            set { _pll_lock = value; }
        }

        [JsonProperty("ptat")]
        public virtual double Ptat
        {
            get { return _ptat; }
            set { _ptat = value; }
        }

        [JsonProperty("power_cycle")]
        public virtual int PowerCycleCount
        {
            get { return _powerCycleCount; }
            set { _powerCycleCount = value; }
        }

        [JsonProperty("cumulative_on_time")]
        public virtual int CumulativeOnTime
        {
            get { return _cumulativeOnTime; }
            set { _cumulativeOnTime = value; }
        }

        [JsonProperty("cumulative_watt_hours")]
        public virtual int CumulativeWattHours
        {
            get { return _cumulativeWattHours; }
            set { _cumulativeWattHours = value; }
        }

        /// <summary>
        /// The chromaticity values are JsonIgnore, so they exist only in memory and are neither
        /// sent nor received in the JSON.
        /// </summary>
        [JsonIgnore]
        public virtual double ChromaticityX
        {
            get { return _chromaticityX;  }
            set { _chromaticityX = value; }
        }

        [JsonIgnore]
        public virtual double ChromaticityY
        {
            get { return _chromaticityY; }
            set { _chromaticityY = value; }
        }

        public string GetIdentifier { get { return Identifier; } }

        public string ToRelativeTime()
        {
            // UpdatedAt is subtracted from the current UTC time, so a timestamp later than now
            // gives a negative span.
            var timePassed = DateTime.UtcNow.Subtract(this.UpdatedAt);
            var minutes = timePassed.TotalMinutes;
            var timeWord = " ago";
            // A future timestamp is made positive here so the same thresholds apply. The hour,
            // day, month and year texts take Math.Abs of timePassed themselves.
            if (minutes < 0) // time in the future
            {
                minutes = Math.Abs(minutes);
                timeWord = " from now";
            }
            // SortedList keeps the keys ascending; each key is an exclusive upper bound in minutes
            // for its phrase. The lambdas defer formatting so only the chosen phrase is built.
            var times = new SortedList<double, Func<string>>
            {
                {0.75, () => "less than a minute"},
                {1.5, () => "about a minute"},
                {45, () => string.Format("{0} minutes", Math.Round(minutes))},
                {90, () => "about an hour"},
                {1440, () => string.Format("about {0} hours", Math.Round(Math.Abs(timePassed.TotalHours)))},
                {2880, () => "a day"},
                {43200, () => string.Format("{0} days", Math.Floor(Math.Abs(timePassed.TotalDays)))},
                {86400, () => "about a month"},
                {525600, () => string.Format("{0} months", Math.Floor(Math.Abs(timePassed.TotalDays/30)))},
                {1051200, () => "about a year"},
                {double.MaxValue, () => string.Format("{0} years", Math.Floor(Math.Abs(timePassed.TotalDays/365)))},
            };
            // First picks the smallest bound above minutes. For 100 minutes, 90 fails and 1440
            // matches, giving "about 2 hours ago" (100 / 60 ≈ 1.67, rounded to 2). For 30 minutes,
            // 45 matches, giving "30 minutes ago". The double.MaxValue key ensures any finite span
            // finds a match.
            return times.First(x => minutes < x.Key).Value() + timeWord;
        }

    }
}
