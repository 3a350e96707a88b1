/*
 * Groups inspection entries under one hive. InspectionModel holds the hive and its list, and each
 * InspectionDataModel holds one inspector entry.
 */
using System.Collections.ObjectModel;

namespace rentaLix.Model
{
    public class InspectionModel
    {
        public int HiveID { get; set; }
        public string? HiveNo { get; set; }      
        /// <summary>
        /// The collection is not initialized, so it is null until it is assigned.
        /// </summary>
        public ObservableCollection<InspectionDataModel> objInspection { get; set; }
    }
    public class InspectionDataModel : BaseModel
    {
        public int InspectorInspectionID { get; set; }
        /// <summary>
        /// HiveID is nullable here, unlike the int HiveID on InspectionModel.
        /// </summary>
        public int? HiveID { get; set; }
        public int? ApiaryID { get; set; }
        public string? ApiaryName { get; set; }
        public string? Description { get; set; }
        public string? Activity { get; set; }
    }
}
