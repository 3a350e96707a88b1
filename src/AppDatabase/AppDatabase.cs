/*
 * Keeps one SQLite async connection to AppDB.db3 in the local application data folder, which the
 * audio and video tracking tables share. The constructor opens the connection and blocks until
 * both tables exist, so every other method can assume they are there. Reads load a whole table
 * into an ObservableCollection for binding. Inserts, updates and deletes return the affected row
 * count. DropTableAsync wipes both tables and recreates them empty.
 */
using SQLite;
using System.Collections.ObjectModel;
using rentaLix.Model;

namespace rentaLix.AppDatabase
{
    public class AppDatabase
    {
        private readonly SQLiteAsyncConnection database;

        public AppDatabase()
        {
            string dbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AppDB.db3");
            // The second argument stores DateTime values as ticks, which governs how
            // CreateDateTime is written and read back.
            database = new SQLiteAsyncConnection(dbPath, true);
            CreateTables();
        }

        public async Task CloseAsync()
        {
            await database.CloseAsync();
        }

        /// <summary>
        /// Despite the name, this blocks the caller until both drops finish, then recreates the
        /// tables so later reads and writes still find them.
        /// </summary>
        public void DropTableAsync()
        {
            database.DropTableAsync<TrackingMediaAudio>().Wait();
            database.DropTableAsync<TrackingMediaVideo>().Wait();
            CreateTables();
        }

        public async Task<ObservableCollection<TrackingMediaAudio>> GetTrackingAudio()
        {
            var items = await database.Table<TrackingMediaAudio>().ToListAsync();
            return new ObservableCollection<TrackingMediaAudio>(items);
        }

        public Task<int> SaveTrackingAudio(TrackingMediaAudio trackingMediaAudio)
        {
            // Resolves to the number of rows inserted, normally 1.
            return database.InsertAsync(trackingMediaAudio);
        }

        public Task<int> UpdateTrackingAudio(TrackingMediaAudio trackingMediaAudio)
        {
            return database.UpdateAsync(trackingMediaAudio);
        }

        /// <summary>
        /// Deletes by primary key using HornetTrackingID; resolves to 0 when no row has that key.
        /// </summary>
        public Task<int> DeleteTrackingAudio(TrackingMediaAudio trackingMediaAudio)
        {
            return database.DeleteAsync<TrackingMediaAudio>(trackingMediaAudio.HornetTrackingID);
        }

        public async Task<ObservableCollection<TrackingMediaVideo>> GetTrackingVideo()
        {
            var items = await database.Table<TrackingMediaVideo>().ToListAsync();
            return new ObservableCollection<TrackingMediaVideo>(items);
        }

        public Task<int> SaveTrackingVideo(TrackingMediaVideo trackingMediaVideo)
        {
            return database.InsertAsync(trackingMediaVideo);
        }

        public Task<int> UpdateTrackingVideo(TrackingMediaVideo trackingMediaVideo)
        {
            return database.UpdateAsync(trackingMediaVideo);
        }

        public Task<int> DeleteTrackingVideo(TrackingMediaVideo trackingMediaVideo)
        {
            return database.DeleteAsync<TrackingMediaVideo>(trackingMediaVideo.HornetTrackingID);
        }

        /// <summary>
        /// Waits on each create so the tables exist before the constructor or DropTableAsync
        /// returns; runs after a drop as well.
        /// </summary>
        private void CreateTables()
        {
            database.CreateTableAsync<TrackingMediaAudio>().Wait();
            database.CreateTableAsync<TrackingMediaVideo>().Wait();
        }
    }
}
