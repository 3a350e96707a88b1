/*
 * Returns a hive picture history id together with its Sup value.
 */
namespace rentaLix.Model
{
    public class HiveHistortReturn
    {
        public int HivesPictureHistoryID { get; set; }
        public int Sup { get; set; }
    }

}
