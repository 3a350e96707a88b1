using rentaLix.Model;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System;
using System.Collections.ObjectModel;

namespace rentaLix.LocalDataHelper
{
    /// <summary>
    /// Thin wrappers over App.Database for offline storage. Most calls catch every exception and
    /// return 0 for writes or null for reads, so callers cannot tell a failure from an empty result
    /// and must check for null. Deletes and the language methods have no catch and let exceptions
    /// through.
    /// </summary>
    public class LocalEnvironmentalHelper
    {
        #region Offline Add Hive Save

        /// <summary>
        /// Save Data in DataBase For Offline Add Hive
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> Add_OfflineAddHive_InLocalDb(HiveQrCode obj)
        {
            try
            {
                // Returns the row count from InsertAsync, or 0 if the insert throws, for example
                // on a duplicate key.
                return await App.Database.InsertAsync(obj);
            }
            catch (Exception) { return 0; }
        }


        /// <summary>
        /// This Function is Used for Get Data From Offline Add Hive Table To display
        /// </summary>
        /// <returns></returns>
        public async Task<List<HiveQrCode>> Get_OfflineAddHive_FromLocalDB()
        {
            try
            {
                // Null means the read failed; an empty table gives an empty list.
                return await App.Database.Table<HiveQrCode>().ToListAsync();
            }
            catch (Exception) { return null; }
        }


        /// <summary>
        /// This Function is Used for after Save When Internet is On then Delete the given Offline Add Hive entry
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> DeleteAll_OfflineAddHive_FromLocalDB(HiveQrCode obj)
        {
            // Deletes by primary key, so obj must not be null and UniqueID must match the stored
            // key. Not caught, so a failure surfaces to the caller.
            return await App.Database.DeleteAsync<HiveQrCode>(obj.UniqueID);
        }
        #endregion

        #region  Apiary Download
        // DownloadedApiary

        /// <summary>
        /// THis Function Add Downloaded Apiary in Local DB
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> Add_DownloadedApiary_InLocalDb(ObservableCollection<ApriesModel> obj)
        {
            try
            {
                // The true flag runs every insert in one transaction, so one bad row rolls back
                // the whole batch and the method returns 0.
                return await App.Database.InsertAllAsync(obj, true);
            }
            catch (Exception) { return 0; }
        }

        /// <summary>
        /// This Function is Used for Get Adpiary From Local DB
        /// </summary>
        /// <returns></returns>
        public async Task<List<ApriesModel>> Get_DownloadedApiary_FromLocalDB()
        {
            try
            {
                return await App.Database.Table<ApriesModel>().ToListAsync();
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// This Function is Used to Delete all the Downloaded Apiary Data
        /// </summary>
        /// <returns></returns>
        public async Task<int> DeleteAll_DownloadedApiary_FromLocalDB()
        {
            // Clears the whole table; the caller usually reloads it with fresh download data
            // afterwards.
            return await App.Database.DeleteAllAsync<ApriesModel>();
        }

        #endregion

        #region  HiveList Download
        // DownloadedHiveList

        /// <summary>
        /// THis Function Add Downloaded HiveList in Local DB
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> Add_DownloadedHiveList_InLocalDb(List<ItemModelNew> obj)
        {
            try
            {
                return await App.Database.InsertAllAsync(obj, true);
            }
            catch (Exception) { return 0; }
        }

        /// <summary>
        /// This Function is Used for Get HiveList From Local DB
        /// </summary>
        /// <returns></returns>
        public async Task<List<ItemModelNew>> Get_DownloadedHiveList_FromLocalDB()
        {
            try
            {
                return await App.Database.Table<ItemModelNew>().ToListAsync();
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// This Function is Used to Delete all the Downloaded HiveList Data
        /// </summary>
        /// <returns></returns>
        public async Task<int> DeleteAll_DownloadedHiveList_FromLocalDB()
        {
            return await App.Database.DeleteAllAsync<ItemModelNew>();
        }

        #endregion

        #region ToDO Save
        /// <summary>
        /// Save Data in DataBase For Offline ToDo
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> AddAllToDo_SavedListInLocalDb(ObservableCollection<DotoListModel> obj)
        {
            try
            {
                return await App.Database.InsertAllAsync(obj, true);
            }
            catch (Exception) { return 0; }
        }

        /// <summary>
        /// This Function is Used to Get ToDO List From Local DB
        /// </summary>
        /// <returns></returns>
        public async Task<List<DotoListModel>> GetToDoSavedList_FromLocalDB()
        {
            try
            {
                return await App.Database.Table<DotoListModel>().ToListAsync();
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// This Functon Will Delete Data From Local DB ToDO List
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> DeleteSavedListToDo(DotoListModel obj)
        {
            // Deletes by PrimaryId, not UniqueID as the other tables do.
            return await App.Database.DeleteAsync<DotoListModel>(obj.PrimaryId);
        }

        /// <summary>
        /// Search the saved ToDo list for a Hive Number
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public async Task<DotoListModel> Search_offline_ToDoInDB(string val)
        {
            try
            {
                // A scanned value may carry a prefix; only the text after the last slash is
                // matched against HivesNumber. For example "alice/H12" becomes "H12". A null val
                // throws here and the method returns null.
                if (val.Contains("/"))
                {
                    val = val.Substring(val.LastIndexOf('/') + 1);
                }
                // Returns the first match only, so a duplicate hive number hides the other rows.
                return await App.Database.Table<DotoListModel>().Where(i => i.HivesNumber == val).FirstOrDefaultAsync();
            }
            catch (Exception) { return null; }
           
        }
        #endregion

        #region  OfflineScanData
        /// <summary>
        /// Save Data in DataBase For Offline Scan
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> Add_Data_For_OfflineScan_InLocalDb(HivesQrCodeModel obj)
        {
            try
            {
                return await App.Database.InsertAsync(obj);
            }
            catch (Exception) { return 0; }
        }

        /// <summary>
        /// This Function is Used for Get Data From Offline Scan Table To display
        /// </summary>
        /// <returns></returns>
        public async Task<List<HivesQrCodeModel>> Get_Offline_ScanData_FromLocalDB()
        {
            try
            {
                return await App.Database.Table<HivesQrCodeModel>().ToListAsync();
            }
            catch (Exception) { return null; }
        }


        /// <summary>
        /// This Function will Get Data From DB with that Particular QR Code  
        /// </summary>
        /// <param name="QrCodeData"></param>
        /// <returns></returns>
        public async Task<HivesQrCodeModel> Check_offline_ScanInDB(string QrCodeData)
        {
            try
            {
                // Stored QR values take the form "username/code". A bare code is given the saved
                // Username prefix so it matches, for example "H12" becomes "alice/H12". If no name
                // is saved, the prefix is empty and the lookup becomes "/H12".
                if (!QrCodeData.Contains("/"))
                {
                    QrCodeData = Microsoft.Maui.Storage.Preferences.Get("Username", "") + "/" + QrCodeData;
                }
                return await App.Database.Table<HivesQrCodeModel>().Where(i => i.QrCodeData == QrCodeData).FirstOrDefaultAsync();
            }
            catch (Exception) { return null; }
        }
        #endregion

        #region Add/Edit NewApiary
        /// <summary>
        /// This Function is Used For Save New Apiary in local DB
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> UpdateOrAddNewApiaryInDB(BeeKeeperModel obj)
        {
            try
            {
                // Insert-or-replace on the primary key, so saving an edited apiary overwrites the
                // old row instead of adding a new one.
                return await App.Database.InsertOrReplaceAsync(obj);
            }
            catch (Exception) { return 0; }
        }
        /// <summary>
        /// Get Apiary From DB
        /// </summary>
        /// <returns></returns>
        public async Task<List<BeeKeeperModel>> GetApiaryFromLocalDB()
        {
            try
            {
                return await App.Database.Table<BeeKeeperModel>().ToListAsync();
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// A null guid reaches DeleteAsync unchanged, and any error is not caught.
        /// </summary>
        public async Task<int> DeleteIndexRow(Guid? guid)
        {
            return await App.Database.DeleteAsync<LocalDBIndexModel>(guid);
        }
        public async Task<int> DeleteApiaryFromLocalDB(BeeKeeperModel obj)
        {
            return await App.Database.DeleteAsync<BeeKeeperModel>(obj.UniqueID);
        }


        #endregion

        #region QuickWithNotes
        /// <summary>
        /// THis Function Add LocalDB QuickNotes
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> AddToDoInLocalDb(QuickWithNotes obj)
        {
            try
            {
                // Replaces an existing row with the same key, so the same call serves both add and
                // edit.
                return await App.Database.InsertOrReplaceAsync(obj);
            }
            catch (Exception) { return 0; }
        }
        /// <summary>
        /// This Function is Used For Get Quick Note From DB
        /// </summary>
        /// <returns></returns>
        public async Task<List<QuickWithNotes>> GetToDoFromLocalDb()
        {
            try
            {
                return await App.Database.Table<QuickWithNotes>().ToListAsync();
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// This Function is Used for Delete from QuickNotes From Local DB
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> DeleteToDoFromLocalDb(QuickWithNotes obj)
        {
            return await App.Database.DeleteAsync<QuickWithNotes>(obj.UniqueID);
        }

        #endregion

        #region ApiaryTreatment
        /// <summary>
        /// This Function is used for Add New Treatement in Local DB
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> AddTreatmentInLocalDb(ApiaryTreatmentModel obj)
        {
            try
            {
                return await App.Database.InsertOrReplaceAsync(obj);
            }
            catch (Exception) { return 0; }
        }
        /// <summary>
        /// This Function is Used For Get Treatment From Local DB
        /// </summary>
        /// <returns></returns>
        public async Task<List<ApiaryTreatmentModel>> GetTreatmentFromLocalDb()
        {
            try
            {
                return await App.Database.Table<ApiaryTreatmentModel>().ToListAsync();
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// This Function is Used for Deleteing Tretment From Localdb
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> DeleteTreatmentFromLocalDb(ApiaryTreatmentModel obj)
        {
            return await App.Database.DeleteAsync<ApiaryTreatmentModel>(obj.UniqueID);
        }

        #endregion

        #region Apiary Inspection


        /// <summary>
        /// THis Function is Used for Add Inspection in Local DB
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> AddInspectionInLocalDb(ApiaryInspectionModel obj)
        {
            try
            {
                return await App.Database.InsertOrReplaceAsync(obj);
            }
            catch (Exception) { return 0; }
        }
        /// <summary>
        /// THis Function is Used for Get Inspection From Local DB
        /// </summary>
        /// <returns></returns>
        public async Task<List<ApiaryInspectionModel>> GetInspectionFromLocalDb()
        {
            try
            {
                return await App.Database.Table<ApiaryInspectionModel>().ToListAsync();
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// This Funtion is Used for Delete Inspection from Local DB
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> DeleteInspectionFromLocalDB(ApiaryInspectionModel obj)
        {
            return await App.Database.DeleteAsync<ApiaryInspectionModel>(obj.UniqueID);
        }
        #endregion

        #region LostColonies
       
        /// <summary>
        /// This Function Is Used To Add Colony Loss In LocalDB
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>

        public async Task<int> AddColonyLossInLocalDb(LostColonies obj)
        {
            try
            {
                return await App.Database.InsertOrReplaceAsync(obj);
            }
            catch (Exception) { return 0; }
        }
        /// <summary>
        /// THis Function is Used For Get Colony Loss From LocalDB
        /// </summary>
        /// <returns></returns>
        public async Task<List<LostColonies>> GetColonyLossFromLocalDB()
        {
            try
            {
                return await App.Database.Table<LostColonies>().ToListAsync();
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// This Function is Used For Delete Colony Loss From Locaal DB
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> DeleteColonyLossFromLocalDB(LostColonies obj)
        {
            return await App.Database.DeleteAsync<LostColonies>(obj.UniqueID);
        }
        #endregion

        #region ApiaryQueen

        /// <summary>
        /// This Function is Used to Add ApiaryQueen In Local DB
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> AddAllApiaryQueenInLocalDb(ObservableCollection<ApiaryQueenModel> obj)
        {
            try
            {
                return await App.Database.InsertAllAsync(obj, true);
            }
            catch (Exception) { return 0; }
        }

        /// <summary>
        /// Plain insert, so a key that already exists throws and the method returns 0; use the
        /// InsertAll batch for bulk loads.
        /// </summary>
        public async Task<int> AddApiaryQueenInLocalDb(ApiaryQueenModel obj)
        {
            try
            {
                return await App.Database.InsertAsync(obj);
            }
            catch (Exception) { return 0; }
        }

        /// <summary>
        /// This Function is Used for Get ApiaryQueen Model From Local DB
        /// </summary>
        /// <returns></returns>
        public async Task<List<ApiaryQueenModel>> GetApiaryQueenFromLocalDB()
        {
            try
            {
                return await App.Database.Table<ApiaryQueenModel>().ToListAsync();
            }
            catch (Exception) { return null; }
        }
        #endregion

        #region ItemModel

        /// <summary>
        /// This Function is Used for Add ItemModel List In Local DB
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> AddAllTreatmentInLocalDb(List<ItemModel> obj)
        {
            // Despite the name, this stores ItemModel rows in one transaction.
            try
            {
                return await App.Database.InsertAllAsync(obj, true);
            }
            catch (Exception) { return 0; }
        }

        /// <summary>
        /// This Function is used for Add New Treatement in Local DB
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> AddTreatmentInLocalDb(ItemModel obj)
        {
            try
            {
                // Overload on ItemModel, separate from the ApiaryTreatmentModel version above; it
                // inserts and does not replace.
                return await App.Database.InsertAsync(obj);
            }
            catch (Exception) { return 0; }
        }
        /// <summary>
        /// This Function is Used For Get Treatment From Local DB
        /// </summary>
        /// <returns></returns>
        public async Task<List<ItemModel>> GetTreatmentFromLocalDB()
        {
            try
            {
                return await App.Database.Table<ItemModel>().ToListAsync();
            }
            catch (Exception) { return null; }
        }
        #endregion

        #region Temperamemt

        /// <summary>
        /// This Function is used to Add Temperament In Local DB
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> AddTemperamentInLocalDb(TemperamentModelNew obj)
        {
            try
            {
                return await App.Database.InsertAsync(obj);
            }
            catch (Exception) { return 0; }
        }

        /// <summary>
        /// This Function is Used for get Temperament from Local DB
        /// </summary>
        /// <returns></returns>
        public async Task<List<TemperamentModelNew>> GetTemperamentFromLocalDB()
        {
            try
            {
                return await App.Database.Table<TemperamentModelNew>().ToListAsync();
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// This Function is Used For Delete Temperament From DB
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> DeleteTemperamentFromLocalDB(TemperamentModelNew obj)
        {
            return await App.Database.DeleteAsync<TemperamentModelNew>(obj.UniqueID);
        }
        #endregion


        #region LocalDBIndex
        /// <summary>
        /// This Function is Used to Add LocalDB Index 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> AddLocalDBIndex(LocalDBIndexModel obj)
        {
            try
            {
                return await App.Database.InsertAsync(obj);
            }
            catch (Exception) { return 0; }
        }

        /// <summary>
        /// THis Function is Used For Get LocalDBIndex From DB
        /// </summary>
        /// <returns></returns>
        public async Task<List<LocalDBIndexModel>> GetLocalIndexList()
        {
            try
            {
                return await App.Database.Table<LocalDBIndexModel>().ToListAsync();
            }
            catch (Exception) { return null; }
        }



        /// <summary>
        /// This Function is Used to Delete Index From Local DB
        /// </summary>
        /// <returns></returns>
        public async Task<int> DeleteLocalIndex()
        {
            try
            {
                // Clears every index row and returns 0 on failure, unlike the other bulk deletes,
                // which throw.
                return await App.Database.DeleteAllAsync<LocalDBIndexModel>();
            }
            catch (Exception) { return 0; }
        }


        /// <summary>
        /// THis Function Is Used to Add Take Picture in LocalDB
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> AddTakePictureInLocalDb(TakePictureModel obj)
        {
            try
            {
                return await App.Database.InsertAsync(obj);
            }
            catch (Exception) { return 0; }
        }

        /// <summary>
        /// THis Function is Used For Get TakePicture From LocalDB
        /// </summary>
        /// <returns></returns>
        public async Task<List<TakePictureModel>> GetTakePictureList()
        {
            try
            {
                return await App.Database.Table<TakePictureModel>().ToListAsync();
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// THis Function is Used To Delete TakePicture From LocalDB
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task<int> DeleteTakePictureFromLocalDB(TakePictureModel obj)
        {
            return await App.Database.DeleteAsync<TakePictureModel>(obj.UniqueID);
        }

        #endregion
        #region  UniqueId

        /// <summary>
        /// this Function is used to Search New Apiary With Uinque ID
        /// </summary>
        /// <param name="Gid"></param>
        /// <returns></returns>
        public async Task<BeeKeeperModel> Search_NewApiary(Guid? Gid)
        {
            try
            {
                // Matches on the nullable key; a null Gid finds nothing and returns null.
                return await App.Database.Table<BeeKeeperModel>().Where(i => i.UniqueID == Gid).FirstOrDefaultAsync();
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// THis Function is Used to Search New ToDo Based On Unique ID
        /// </summary>
        /// <param name="Gid"></param>


        public async Task<QuickWithNotes> Search_ToDo(Guid? Gid)
        {
            try
            {
                return await App.Database.Table<QuickWithNotes>().Where(i => i.UniqueID == Gid).FirstOrDefaultAsync();
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// This Function is Used to Search Inspection Unique ID In Local DB
        /// </summary>
        /// <param name="Gid"></param>

        public async Task<ApiaryInspectionModel> Search_Inspection(Guid? Gid)
        {
            try
            {
                return await App.Database.Table<ApiaryInspectionModel>().Where(i => i.UniqueID == Gid).FirstOrDefaultAsync();
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// This Function is Used to Search Colony Loss With Unique ID.
        /// </summary>
        /// <param name="Gid"></param>
        /// <returns></returns>
        public async Task<LostColonies> Search_ColonyLoss(Guid? Gid)
        {
            try
            {
                return await App.Database.Table<LostColonies>().Where(i => i.UniqueID == Gid).FirstOrDefaultAsync();
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// This Function is Used to Search Treatment With Unique ID
        /// </summary>
        /// <param name="Gid"></param>
        /// <returns></returns>
        public async Task<ApiaryTreatmentModel> Search_Treatment(Guid? Gid)
        {
            try
            {
                return await App.Database.Table<ApiaryTreatmentModel>().Where(i => i.UniqueID == Gid).FirstOrDefaultAsync();
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// This Function is Used to Search Temperament With Unique ID
        /// </summary>
        /// <param name="Gid"></param>
        /// <returns></returns>
        public async Task<TemperamentModelNew> Search_Temperament(Guid? Gid)
        {
            try
            {
                return await App.Database.Table<TemperamentModelNew>().Where(i => i.UniqueID == Gid).FirstOrDefaultAsync();
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// This Function is Used to Search for Take Picture
        /// </summary>
        /// <param name="Gid"></param>
        /// <returns></returns>
        public async Task<TakePictureModel> Search_TakePicture(Guid? Gid)
        {
            try
            {
                return await App.Database.Table<TakePictureModel>().Where(i => i.UniqueID == Gid).FirstOrDefaultAsync();
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// This Function is Used to Search Offline Add Hive With Unique ID
        /// </summary>
        /// <param name="Gid"></param>
        /// <returns></returns>
        public async Task<HiveQrCode> Search_OfflineAddHive(Guid? Gid)
        {
            try
            {
                return await App.Database.Table<HiveQrCode>().Where(i => i.UniqueID == Gid).FirstOrDefaultAsync();
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// This Function is use to Delete Offline Scan Data in Database
        /// </summary>
        /// <returns></returns>
        public async Task<int> DeleteAll_OfflineScanData()
        {
            // Bulk clears have no catch; a database error propagates to the caller.
            return await App.Database.DeleteAllAsync<HivesQrCodeModel>();
        }

        /// <summary>
        /// This Function is Used to Delete Saved ToDoList Data
        /// </summary>
        /// <returns></returns>
        public async Task<int> DeleteAll_SavedToDoListData()
        {
            return await App.Database.DeleteAllAsync<DotoListModel>();
        }

        /// <summary>
        /// This Function is used for Delete ApiaryQueen Data
        /// </summary>
        /// <returns></returns>
        public async Task<int> DeleteAll_ApiartQueenData()
        {
            return await App.Database.DeleteAllAsync<ApiaryQueenModel>();
        }

        #endregion

        #region LanguageHelper

        /// <summary>
        /// This Function is Used To Add Data in LocalDB
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public async Task<int> AddLangugaeList(List<CSelectItem> items)
        {
            // No catch, so any insert error propagates; runs as a single transaction.
            return await App.Database.InsertAllAsync(items, true);
        }
        /// <summary>
        /// This Function is Used for Get Data From Local DB
        /// </summary>
        /// <returns></returns>
        public async Task<List<CSelectItem>> GetLangugaeList()
        {
            // Returns the whole table; an error is thrown rather than turned into null.
            return await App.Database.Table<CSelectItem>().ToListAsync();
        }
        #endregion
    }
}
