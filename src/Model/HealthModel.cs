/*
 * Health indicator entry with icons, text, a traffic light type as an int and a color as a string.
 */
namespace rentaLix.Model
{
    public class HealthModel
    {
        public string? Icon { get; set; }
        public string? HelthIcon { get; set; }
        public string? Text { get; set; }
        public int trafficLightTypes { get; set; }
        public string? Color { get; set; }
    }
}
