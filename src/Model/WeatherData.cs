/*
 * Holds one weather reading (wind, temperature, feels-like, condition code, description, humidity)
 * with optional hive, apiary and creator ids.
 */
using System;

namespace rentaLix.Model
{

    public class WeatherData
    {
        public string WindDirection { get; set; }
        /// <summary>
        /// Nullable, so a missing wind speed stays null; WeatherCondition and Humidity default to
        /// 0.
        /// </summary>
        public Int32? WindSpeed { get; set; }
        public decimal? Temperature { get; set; }
        public decimal? FeelLike { get; set; }
        public Int32 WeatherCondition { get; set; }
        public String Description { get; set; }
        public Int32 Humidity { get; set; }
        public string WeatherFor { get; set; }

        public Int32? HiveID { get; set; }
        public Int32? CreatedBy { get; set; }
        public Int32? ApiaryID { get; set; }
    }
}
