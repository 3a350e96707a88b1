/*
 * Pairs a country name with its country code.
 */
namespace rentaLix.Model
{
    public class LanguageModel
    {
        public string Country { get; set; }
        public string CountryCode { get; set; }
    }

}
