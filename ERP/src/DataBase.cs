/*
 * Stores the app's business objects in local SQLite files through the sqlite-net API, with one .db
 * file for each object type in the MyDocuments folder. Every method opens a new connection, runs
 * one create, insert, select, update, drop or delete, and disposes the connection when its using
 * block ends, so calls share no connection or transaction. Only SQLiteException is caught, and it
 * turns into false, null, an empty list or an empty object, sometimes after a log entry under the
 * tag "SQLiteEx"; other exception types reach the caller. A table's CreateTable method must run
 * before that table is used, unless the method calls it first itself. The product queries read the
 * user's language setting from the user-access file to choose their sort column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Android.Util;

namespace ERP
{
    /// <summary>
    /// The only state is the folder path, so any number of instances work on the same files; the
    /// type-wise and category-wise product selects create a second instance to read the user's
    /// language.
    /// </summary>
    public class DataBase
    {
        //db_path is the variable to store the database path
        string db_path = System.Environment.GetFolderPath
                          (System.Environment.SpecialFolder.MyDocuments);

        // here operations related to BO will goes

        #region Database_Update_BO
        public bool Database_Update_BO_CreateTable()
        {
            try
            {
                // Opens the file and creates it if absent. In sqlite-net the true argument stores
                // DateTime values as ticks; every connection in this class passes the same value,
                // so dates are written and compared in one form.
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Database_Update_BO.db"), true))
                {
                    // CreateTable creates the table from the class's mapped properties when it
                    // does not exist and keeps existing rows, so repeated calls leave stored data
                    // untouched.
                    db.CreateTable<BO.Database_Update_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                // Only SQLite errors are caught; the message is logged and the caller sees just
                // false.
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Bulk-loads the update records into Database_Update_BO.db.
        /// </summary>
        public bool Database_Update_BO_Insert(List<BO.Database_Update_BO> bo)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Database_Update_BO.db"), true))
                {
                    // The true argument runs the whole list in one transaction, so if any row
                    // fails, the rows already inserted by this call are rolled back. An empty list
                    // inserts nothing and still returns true.
                    db.InsertAll(bo, true);
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads back all update records.
        /// </summary>
        public List<BO.Database_Update_BO> Database_Update_BO_Select()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Database_Update_BO.db"), true))
                {
                    // An empty table gives an empty list, while null comes back only after a
                    // SQLite error, so callers must handle both cases.
                    var data = db.Table<BO.Database_Update_BO>().ToList();
                    return data;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Clears the update records before a reload.
        /// </summary>
        public bool Database_Update_BO_Delete_All()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Database_Update_BO.db"), true))
                {
                    // Removes every row but keeps the table, so later inserts need no new
                    // CreateTable call.
                    db.DeleteAll<BO.Database_Update_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        #endregion

        #region LT_User_Acess_BO
        /// <summary>
        /// Creates the user-access table; LT_User_Access_BO_Select calls this itself before
        /// reading, while the other methods here assume it already exists.
        /// </summary>
        public bool LT_User_Access_BO_CreateTable()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_User_Access_BO.db"), true))
                {
                    db.CreateTable<BO.LT_User_Access_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Stores one user record.
        /// </summary>
        public bool LT_User_Access_BO_Insert(BO.LT_User_Access_BO bo)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_User_Access_BO.db"), true))
                {
                    // Adds a row without checking for existing rows; LT_User_Own_Info_Select reads
                    // back only the first row, and the update methods below rewrite every row.
                    db.Insert(bo);
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns all user rows, creating the table first so a fresh install gets an empty list
        /// instead of a SQLite error.
        /// </summary>
        public List<BO.LT_User_Access_BO> LT_User_Access_BO_Select()
        {
            try
            {
                // CreateTable already catches SQLite errors itself, so this empty catch only
                // swallows other exception types.
                LT_User_Access_BO_CreateTable();
            }
            catch (Exception)
            {
            }
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_User_Access_BO.db"), true))
                {
                    var data = db.Table<BO.LT_User_Access_BO>().ToList();
                    return data;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns the stored user row, never null. The product queries use its _lang_type to
        /// choose between _pnm and _pnm_own ordering.
        /// </summary>
        public BO.LT_User_Access_BO LT_User_Own_Info_Select()
        {
            BO.LT_User_Access_BO bo = new BO.LT_User_Access_BO();
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_User_Access_BO.db"), true))
                {
                    // All rows are loaded and the first is kept. FirstOrDefault gives null on an
                    // empty table, and ?? then falls back to the empty object built above.
                    bo = db.Table<BO.LT_User_Access_BO>().ToList().FirstOrDefault() ?? bo;

                    return bo;
                }
            }
            catch (SQLite.SQLiteException)
            {
                // Unlike the other methods of this region, this one does not log the error; the
                // empty object is returned.
                return bo;
            }
        }

        /// <summary>
        /// Empties the user table, for example before a different user's row is inserted.
        /// </summary>
        public bool LT_User_Access_BO_Delete_All()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_User_Access_BO.db"), true))
                {
                    db.DeleteAll<BO.LT_User_Access_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Overwrites the login fields of the stored user.
        /// </summary>
        public bool LT_User_Access_BO_Update(BO.LT_User_Access_BO bo)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_User_Access_BO.db"), true))
                {
                    // The UPDATE has no WHERE clause, so _uid, _pwd, _st and _isvalid_user are
                    // written into every row of the table. Query only runs the statement; the list
                    // it returns, typed as WebService_BO, has no rows and is discarded.
                    var data = db.Query<BO.WebService_BO>("Update LT_User_Access_BO set _uid=?, _pwd=?,_st=?,_isvalid_user=?", bo._uid, bo._pwd, bo._st, bo._isvalid_user);
                    // True only means no SQLite error occurred; it is returned even when the table
                    // holds no rows and nothing changed.
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        public bool LT_User_Access_BO_Update_Attendance_Image(BO.LT_User_Access_BO bo)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_User_Access_BO.db"), true))
                {
                    // Sets only _attendance_image, on every row, and leaves the other columns as
                    // they are. The customer and meter image methods below follow the same pattern
                    // for their own columns.
                    var data = db.Query<BO.WebService_BO>("Update LT_User_Access_BO set _attendance_image=?", bo._attendance_image);
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        public bool LT_User_Access_BO_Update_Customer_Image(BO.LT_User_Access_BO bo)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_User_Access_BO.db"), true))
                {
                    // Writes only _customer_image across all rows, so storing this image does not
                    // disturb the attendance or meter images.
                    var data = db.Query<BO.WebService_BO>("Update LT_User_Access_BO set _customer_image=?", bo._customer_image);
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        public bool LT_User_Access_BO_Update_Meter_Image(BO.LT_User_Access_BO bo)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_User_Access_BO.db"), true))
                {
                    // Writes only _meter_image for every row; no row count is checked, so an empty
                    // table still returns true.
                    var data = db.Query<BO.WebService_BO>("Update LT_User_Access_BO set _meter_image=?", bo._meter_image);
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        #endregion

        #region WebService_BO
        /// <summary>
        /// Creates the table of web service settings in its own file.
        /// </summary>
        public bool WebService_BO_CreateTable()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "WebService_BO.db"), true))
                {
                    db.CreateTable<BO.WebService_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Adds one web service record.
        /// </summary>
        public bool WebService_BO_Insert(BO.WebService_BO bo)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "WebService_BO.db"), true))
                {
                    // An insert that breaks a constraint declared on the class raises
                    // SQLiteException, which is logged and returns false.
                    db.Insert(bo);
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads all web service records; null means a SQLite error, not an empty table.
        /// </summary>
        public List<BO.WebService_BO> WebService_BO_Select()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "WebService_BO.db"), true))
                {
                    var data = db.Table<BO.WebService_BO>().ToList();
                    return data;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Changes the stored URL name for one user.
        /// </summary>
        public bool WebService_BO_Update(BO.WebService_BO bo)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "WebService_BO.db"), true))
                {
                    // Unlike the user-access updates, this one is filtered: it changes _URL_Name
                    // only on rows whose _User_Id equals the given object's. It returns true even
                    // if no row matched.
                    var data = db.Query<BO.WebService_BO>("Update WebService_BO set _URL_Name=? where _User_Id=?", bo._URL_Name, bo._User_Id);
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Clears the web service records.
        /// </summary>
        public bool WebService_BO_Delete_All()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "WebService_BO.db"), true))
                {
                    db.DeleteAll<BO.WebService_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        #endregion

        #region FTP_Server_BO
        /// <summary>
        /// FTP server settings follow the same create, insert, select and delete-all pattern in
        /// FTP_Server_BO.db, with errors logged.
        /// </summary>
        public bool FTP_Server_BO_CreateTable()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "FTP_Server_BO.db"), true))
                {
                    db.CreateTable<BO.FTP_Server_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        public bool FTP_Server_BO_Insert(BO.FTP_Server_BO bo)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "FTP_Server_BO.db"), true))
                {
                    // Adds one server record without checking for duplicates.
                    db.Insert(bo);
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        public List<BO.FTP_Server_BO> FTP_Server_BO_Select()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "FTP_Server_BO.db"), true))
                {
                    // Returns every stored server row; an empty table gives an empty list.
                    var data = db.Table<BO.FTP_Server_BO>().ToList();
                    return data;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Clears the server records.
        /// </summary>
        public bool FTP_Server_BO_Delete_All()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "FTP_Server_BO.db"), true))
                {
                    db.DeleteAll<BO.FTP_Server_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        #endregion

        #region AD_BO
        /// <summary>
        /// From this region on, many methods catch SQLite errors without logging them, so failures
        /// show only through the return value.
        /// </summary>
        public bool AD_BO_CreateTable()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "AD_BO.db"), true))
                {
                    db.CreateTable<BO.AD_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// Adds one row to AD_BO.db.
        /// </summary>
        public bool AD_BO_Insert(BO.AD_BO bo)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "AD_BO.db"), true))
                {
                    db.Insert(bo);
                    return true;
                }
            }
            catch (SQLite.SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns all AD_BO rows, or null after a SQLite error.
        /// </summary>
        public List<BO.AD_BO> AD_BO_Select()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "AD_BO.db"), true))
                {
                    var data = db.Table<BO.AD_BO>().ToList();
                    return data;
                }
            }
            catch (SQLite.SQLiteException)
            {
                return null;
            }
        }

        /// <summary>
        /// Clears all AD_BO rows and keeps the table.
        /// </summary>
        public bool AD_BO_Delete_All()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "AD_BO.db"), true))
                {
                    db.DeleteAll<BO.AD_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException)
            {
                return false;
            }
        }

        #endregion

        #region LT_Location_BO

        /// <summary>
        /// Drops the location table with all its rows. Inserts and selects on it then fail,
        /// returning false or null, until LT_Location_BO_CreateTable runs again. Dropping and then
        /// creating rebuilds the table from the current class layout.
        /// </summary>
        public bool LT_Location_BO_DropTable()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_Location_BO.db"), true))
                {
                    db.DropTable<BO.LT_Location_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// Must run after LT_Location_BO_DropTable before the table is used again.
        /// </summary>
        public bool LT_Location_BO_CreateTable()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_Location_BO.db"), true))
                {
                    db.CreateTable<BO.LT_Location_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// Stores one location record.
        /// </summary>
        public bool LT_Location_BO_Insert(BO.LT_Location_BO bo)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_Location_BO.db"), true))
                {
                    // Records are later removed by value in LT_Location_BO_Delete, not by key.
                    db.Insert(bo);
                    return true;
                }
            }
            catch (SQLite.SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns all stored locations, or null after a SQLite error.
        /// </summary>
        public List<BO.LT_Location_BO> LT_Location_BO_Select()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_Location_BO.db"), true))
                {
                    var data = db.Table<BO.LT_Location_BO>().ToList();
                    return data;
                }
            }
            catch (SQLite.SQLiteException)
            {
                return null;
            }
        }

        /// <summary>
        /// Removes all locations but keeps the table.
        /// </summary>
        public bool LT_Location_BO_Delete_All()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_Location_BO.db"), true))
                {
                    db.DeleteAll<BO.LT_Location_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the records that match one location.
        /// </summary>
        public bool LT_Location_BO_Delete(BO.LT_Location_BO bo)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_Location_BO.db"), true))
                {
                    // Deletes every row whose longitude, latitude and timestamp all equal the
                    // given object's, so identical records are removed together. The count that
                    // Execute returns is not used, so true comes back even when nothing matched.
                    // The timestamp matches only if it is bound in the same stored form that the
                    // insert used.
                    var data = db.Execute("delete from LT_Location_BO where _longitude=? and _latitude=? and _loc_datetime=?", bo._longitude, bo._latitude, bo._loc_datetime);
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        #endregion

        #region LT_GPS_Info_BO
        /// <summary>
        /// Works like the location drop: after this call the GPS table is gone until
        /// LT_GPS_Info_BO_CreateTable runs.
        /// </summary>
        public bool LT_GPS_Info_BO_DropTable()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_GPS_Info_BO.db"), true))
                {
                    db.DropTable<BO.LT_GPS_Info_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// Recreates the GPS table, for example after the drop above.
        /// </summary>
        public bool LT_GPS_Info_BO_CreateTable()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_GPS_Info_BO.db"), true))
                {
                    db.CreateTable<BO.LT_GPS_Info_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// Adds one GPS info row.
        /// </summary>
        public bool LT_GPS_Info_BO_Insert(BO.LT_GPS_Info_BO bo)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_GPS_Info_BO.db"), true))
                {
                    db.Insert(bo);
                    return true;
                }
            }
            catch (SQLite.SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns all GPS info rows, or null after a SQLite error.
        /// </summary>
        public List<BO.LT_GPS_Info_BO> LT_GPS_Info_BO_Select()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_GPS_Info_BO.db"), true))
                {
                    var data = db.Table<BO.LT_GPS_Info_BO>().ToList();
                    return data;
                }
            }
            catch (SQLite.SQLiteException)
            {
                return null;
            }
        }

        /// <summary>
        /// Clears the GPS rows but keeps the table.
        /// </summary>
        public bool LT_GPS_Info_BO_Delete_All()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_GPS_Info_BO.db"), true))
                {
                    db.DeleteAll<BO.LT_GPS_Info_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the _et value on the stored GPS info.
        /// </summary>
        public bool LT_GPS_Info_BO_Update(BO.LT_GPS_Info_BO bo)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_GPS_Info_BO.db"), true))
                {
                    // There is no WHERE clause, so _et is set on every row of the table; the row
                    // count from Execute is ignored.
                    var data = db.Execute("update LT_GPS_Info_BO set _et=?", bo._et);
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        #endregion

        #region Location_Service_BO
        /// <summary>
        /// Location service records follow the same one-file pattern with create, insert, select
        /// and delete-all, and SQLite errors are logged.
        /// </summary>
        public bool Location_Service_BO_CreateTable()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Location_Service_BO.db"), true))
                {
                    db.CreateTable<BO.Location_Service_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Adds one location service record.
        /// </summary>
        public bool Location_Service_BO_Insert(BO.Location_Service_BO bo)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Location_Service_BO.db"), true))
                {
                    db.Insert(bo);
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns all location service records; null means a SQLite error.
        /// </summary>
        public List<BO.Location_Service_BO> Location_Service_BO_Select()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Location_Service_BO.db"), true))
                {
                    var data = db.Table<BO.Location_Service_BO>().ToList();
                    return data;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Clears the location service records.
        /// </summary>
        public bool Location_Service_BO_Delete_All()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Location_Service_BO.db"), true))
                {
                    db.DeleteAll<BO.Location_Service_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }
        #endregion

        #region Master_BO
        /// <summary>
        /// The table is named after BO.Master_BO and stored in Main_Master_BO.db. All lookup lists
        /// share it and are told apart by _Unique_ID.
        /// </summary>
        public bool Main_Master_BO_CreateTable()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Main_Master_BO.db"), true))
                {
                    db.CreateTable<BO.Master_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// Bulk-loads master rows.
        /// </summary>
        public bool Main_Master_BO_Insert(List<BO.Master_BO> bo)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Main_Master_BO.db"), true))
                {
                    // Inserts the list in one transaction, as in Database_Update_BO_Insert, so a
                    // failure rolls back the whole list.
                    db.InsertAll(bo, true);
                    return true;
                }
            }
            catch (SQLite.SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns every master row of every type, unsorted.
        /// </summary>
        public List<BO.Master_BO> Main_Master_BO_Select()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Main_Master_BO.db"), true))
                {
                    var data = db.Table<BO.Master_BO>().ToList();
                    return data;
                }
            }
            catch (SQLite.SQLiteException)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the rows of one master type, sorted by the own-language name when _lang_type is
        /// the string "1" and by _Name otherwise.
        /// </summary>
        public List<BO.Master_BO> Main_Master_BO_Select(int _master_type, string _lang_type)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Main_Master_BO.db"), true))
                {
                    List<BO.Master_BO> data = new List<BO.Master_BO>();
                    // The comparison is between strings, so only the exact text "1" picks
                    // _Name_Own. Example: (4, "1") binds ? to "4" and orders by _Name_Own; (4,
                    // "2") or (4, null) orders by _Name.
                    if (_lang_type == (1).ToString())
                    {
                        data = db.Query<BO.Master_BO>("select * from Master_BO where _Unique_ID=? order by _Name_Own", _master_type.ToString());
                    }
                    else
                    {
                        data = db.Query<BO.Master_BO>("select * from Master_BO where _Unique_ID=? order by _Name", _master_type.ToString());
                    }
                    return data;
                }
            }
            catch (SQLite.SQLiteException) { return null; }
        }

        /// <summary>
        /// Uses the same filter as the overload above but always sorts by _Name, whatever the
        /// user's language.
        /// </summary>
        public List<BO.Master_BO> Main_Master_BO_Select(int _master_type)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Main_Master_BO.db"), true))
                {
                    var data = db.Query<BO.Master_BO>("select * from Master_BO where _Unique_ID=? order by _Name", _master_type.ToString());
                    return data;
                }
            }
            catch (SQLite.SQLiteException) { return null; }
        }

        /// <summary>
        /// Clears all master rows of every type at once.
        /// </summary>
        public bool Main_Master_BO_Delete_All()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Main_Master_BO.db"), true))
                {
                    db.DeleteAll<BO.Master_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// Works like the single-argument select, with _Code&lt;&gt;1 added, which leaves out the
        /// row coded 1. Example: master type 2 with codes 1, 2 and 3 returns the rows coded 2 and
        /// 3, ordered by _Name. A row with a null _Code is also left out, because the comparison
        /// then yields null.
        /// </summary>
        public List<BO.Master_BO> Visit_Type_Except_One_Select(int _master_type)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Main_Master_BO.db"), true))
                {
                    var data = db.Query<BO.Master_BO>("select * from Master_BO where _Unique_ID=? and _Code<>1 order by _Name", _master_type.ToString());
                    return data;
                }
            }
            catch (SQLite.SQLiteException) { return null; }
        }
        #endregion

        #region Product_BO

        /// <summary>
        /// Creates the product catalogue table in Product_BO.db.
        /// </summary>
        public bool Product_BO_CreateTable()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Product_BO.db"), true))
                {
                    db.CreateTable<BO.Product_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException) { return false; }
        }

        /// <summary>
        /// Bulk-loads products.
        /// </summary>
        public bool Product_BO_Insert(List<BO.Product_BO> bo)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Product_BO.db"), true))
                {
                    // Inserts the product list in one transaction; a failing row rolls back the
                    // whole list.
                    db.InsertAll(bo, true);
                    return true;
                }
            }
            catch (SQLite.SQLiteException) { return false; }
        }

        /// <summary>
        /// Returns the current cart, meaning the products whose _sale_qty is above zero.
        /// Product_BO_Update_Cart_Items sets quantities and Product_BO_Reset_For_New_Cart zeroes
        /// them, so these three methods keep the cart inside the product table itself.
        /// </summary>
        public List<BO.Product_BO> Product_BO_Select_Cart_Items()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Product_BO.db"), true))
                {
                    var data = db.Query<BO.Product_BO>("select * from Product_BO where _sale_qty>0");
                    return data;
                }
            }
            catch (SQLite.SQLiteException) { return null; }
        }

        /// <summary>
        /// Stores the quantity, rate and discount on the product whose _pid_unq matches.
        /// </summary>
        public List<BO.Product_BO> Product_BO_Update_Cart_Items(string _prd_unq, string _qty, decimal _rate, decimal _discount)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Product_BO.db"), true))
                {
                    string _SQL_Query = "";
                    _SQL_Query = "update Product_BO set _sale_qty=?,_sale_rate=?,_dis_rate=? where _pid_unq=?";
                    // The quantity arrives as a string and is bound as given. The returned list
                    // comes from an UPDATE, so it has no rows; null after a SQLite error is the
                    // only failure signal.
                    var data = db.Query<BO.Product_BO>(_SQL_Query, _qty, _rate, _discount, _prd_unq);
                    return data;
                }
            }
            catch (SQLite.SQLiteException) { return null; }
        }

        public List<BO.Product_BO> Product_BO_Reset_For_New_Cart()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Product_BO.db"), true))
                {
                    // Zeroes _sale_qty on every product, which empties the cart as
                    // Product_BO_Select_Cart_Items sees it; _sale_rate and _dis_rate keep their
                    // last values.
                    var data = db.Query<BO.Product_BO>("update Product_BO set _sale_qty=0");
                    return data;
                }
            }
            catch (SQLite.SQLiteException) { return null; }
        }

        /// <summary>
        /// Returns the products whose status is active.
        /// </summary>
        public List<BO.Product_BO> Product_BO_Select_Active()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Product_BO.db"), true))
                {
                    // Matches only rows whose _st is exactly 'A'.
                    var data = db.Query<BO.Product_BO>("select * from Product_BO where _st='A'");
                    return data;
                }
            }
            catch (SQLite.SQLiteException) { return null; }
        }


        public List<BO.Product_BO> Product_BO_Select_Active_Hot_Product()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Product_BO.db"), true))
                {
                    // Returns active products that also have _hot_status equal to 1.
                    var data = db.Query<BO.Product_BO>("select * from Product_BO where _st='A' and _hot_status=1");
                    return data;
                }
            }
            catch (SQLite.SQLiteException) { return null; }
        }

        /// <summary>
        /// Returns the whole catalogue, including inactive products.
        /// </summary>
        public List<BO.Product_BO> Product_BO_Select_All()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Product_BO.db"), true))
                {
                    var data = db.Table<BO.Product_BO>().ToList();
                    return data;
                }
            }
            catch (SQLite.SQLiteException) { return null; }
        }

        /// <summary>
        /// Lists the products of one type, sorted by name in the user's language. Unlike most
        /// selects, a SQLite error here gives an empty list instead of null.
        /// </summary>
        public List<BO.Product_BO> Product_BO_Select_TypeWise(string _type_id)
        {
            List<BO.Product_BO> _data = new List<BO.Product_BO>();
            try
            {
                #region Fix language run time
                string _language_text = " order by _pnm";
                // Reads the language from the user-access file through another DataBase instance.
                // With no stored user, the empty fallback object's _lang_type is used, and only
                // the exact string "1" switches the sort to _pnm_own.
                string _own_lang = new DataBase().LT_User_Own_Info_Select()._lang_type;
                if (_own_lang == (1).ToString())
                {
                    _language_text = " order by _pnm_own";
                }
                #endregion
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Product_BO.db"), true))
                {
                    // Only the fixed ORDER BY text is joined into the SQL; the type id is bound as
                    // a parameter. Example: type "7" with language "1" runs "select * from
                    // Product_BO where _tid=? order by _pnm_own" with ? bound to "7".
                    string sqltext = "select * from Product_BO where _tid=?" + _language_text;
                    var data = db.Query<BO.Product_BO>(sqltext, _type_id);
                    return data;
                }
            }
            catch (SQLite.SQLiteException) { }
            // Reached only after a caught SQLite error, and returns the empty list created at the
            // start.
            return _data;
        }

        /// <summary>
        /// Works like the type-wise select but filters on the category id _cid; it also returns an
        /// empty list instead of null after an error.
        /// </summary>
        public List<BO.Product_BO> Product_BO_Select_CategoryWise(string _cat_id)
        {
            List<BO.Product_BO> _data = new List<BO.Product_BO>();
            try
            {
                #region Fix language run time
                string _language_text = " order by _pnm";
                // Uses the same language lookup as the type-wise select: only "1" gives _pnm_own
                // ordering.
                string _own_lang = new DataBase().LT_User_Own_Info_Select()._lang_type;
                if (_own_lang == (1).ToString())
                {
                    _language_text = " order by _pnm_own";
                }
                #endregion

                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Product_BO.db"), true))
                {
                    string sqltext = "select * from Product_BO where _cid=?" + _language_text;
                    var data = db.Query<BO.Product_BO>(sqltext, _cat_id);
                    return data;
                }
            }
            catch (SQLite.SQLiteException) { }
            return _data;
        }

        /// <summary>
        /// Looks up one product by _pid. When none matches or SQLite fails, the empty object made
        /// first is returned, so callers never get null and must recognise "not found" from that
        /// object's values.
        /// </summary>
        public BO.Product_BO Product_BO_Select_Single(string _prdid)
        {
            BO.Product_BO _data = new BO.Product_BO();
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Product_BO.db"), true))
                {
                    string sqltext = "select * from Product_BO where _pid=?";
                    // If several rows share the id, the first row the query returns is kept.
                    _data = db.Query<BO.Product_BO>(sqltext, _prdid).FirstOrDefault() ?? _data;
                }
            }
            catch (SQLite.SQLiteException) { }
            return _data;
        }

        /// <summary>
        /// If value is zero please pass Value only. Please do not pass "0" empty
        /// </summary>
        /// <param name="_group_id"></param>
        /// <param name="_type_id"></param>
        /// <param name="_prd_c_code"></param>
        /// <param name="_language_type">1:Own language, #:any except 1</param>
        /// <returns></returns>
        public List<BO.Product_BO> Product_BO_Select(int _group_id, int _type_id, int _prd_c_code, int _language_type)
        {
            // Builds a WHERE clause from whichever of group, type and product code are non-zero
            // and joins them with and. The values are ints and are written into the SQL as decimal
            // text rather than bound as parameters.
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Product_BO.db"), true))
                {
                    #region Fix selection of language
                    string _language_text = "_pnm";
                    if (_language_type == 1)
                    {
                        _language_text = "_pnm_own";
                    }
                    #endregion
                    string _sql_text = "select * from Product_BO";
                    // Each branch handles one pattern of zero and non-zero arguments. With all
                    // three zero, no branch matches and the whole table is returned. Example: (0,
                    // 5, 7, 1) takes the third branch and produces "select * from Product_BO where
                    // _tid=5 and _pc_cc=7 order by _pnm_own". A negative argument counts as
                    // non-zero and becomes a filter.
                    if (_group_id == 0 && _type_id == 0 && _prd_c_code != 0)
                    {
                        _sql_text = "select * from Product_BO where _pc_cc=" + _prd_c_code.ToString();
                    }
                    else if (_group_id == 0 && _type_id != 0 && _prd_c_code == 0)
                    {
                        _sql_text = "select * from Product_BO where _tid=" + _type_id.ToString();
                    }
                    else if (_group_id == 0 && _type_id != 0 && _prd_c_code != 0)
                    {
                        _sql_text = "select * from Product_BO where _tid=" + _type_id.ToString() + " and _pc_cc=" + _prd_c_code.ToString();
                    }
                    else if (_group_id != 0 && _type_id == 0 && _prd_c_code == 0)
                    {
                        _sql_text = "select * from Product_BO where _gid=" + _group_id.ToString();
                    }
                    else if (_group_id != 0 && _type_id == 0 && _prd_c_code != 0)
                    {
                        _sql_text = "select * from Product_BO where _gid=" + _group_id.ToString() + " and _pc_cc=" + _prd_c_code.ToString();
                    }
                    else if (_group_id != 0 && _type_id != 0 && _prd_c_code == 0)
                    {
                        _sql_text = "select * from Product_BO where _gid=" + _group_id.ToString() + " and _tid=" + _type_id.ToString();
                    }
                    else if (_group_id != 0 && _type_id != 0 && _prd_c_code != 0)
                    {
                        _sql_text = "select * from Product_BO where _gid=" + _group_id.ToString() + " and _tid=" + _type_id.ToString() + " and _pc_cc=" + _prd_c_code.ToString();
                    }
                    // The sort is appended last so it follows the WHERE clause in every branch;
                    // _language_type 1 sorts by _pnm_own and any other value by _pnm.
                    _sql_text = _sql_text +" order by "+ _language_text;

                    var data = db.Query<BO.Product_BO>(_sql_text);
                    return data;
                }
            }
            catch (SQLite.SQLiteException) { return null; }
        }

        /// <summary>
        /// Clears the catalogue, including any cart quantities stored on it.
        /// </summary>
        public bool Product_BO_Delete_All()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Product_BO.db"), true))
                {
                    db.DeleteAll<BO.Product_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException) { return false; }
        }

        #endregion

        #region Order_Product_BO
        /// <summary>
        /// The order table reuses the Product_BO class, so it is a table named Product_BO inside a
        /// separate file, Order_Product_BO.db. Its rows have the same shape as the catalogue's but
        /// are kept apart from Product_BO.db.
        /// </summary>
        public bool Order_Product_BO_CreateTable()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Order_Product_BO.db"), true))
                {
                    db.CreateTable<BO.Product_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException) { return false; }
        }

        /// <summary>
        /// Adds one product row to the order file and creates the table first if needed.
        /// </summary>
        public bool Order_Product_BO_Insert(BO.Product_BO bo)
        {

            try
            {
                // Creating the table on demand lets the first insert work without a setup call.
                // CreateTable catches its own SQLite errors, so this catch covers only other
                // exceptions.
                Order_Product_BO_CreateTable();
            }
            catch (Exception)
            {
            }

            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Order_Product_BO.db"), true))
                {
                    // Inserts without checking for an existing row with the same _pid;
                    // Order_Product_BO_Delete_Single later removes every row with that id.
                    db.Insert(bo);
                }
            }
            catch (SQLite.SQLiteException)
            {
                return false;
            }
            // Reached only when the insert did not throw.
            return true;
        }

        /// <summary>
        /// Returns all ordered rows and creates the table first, so a fresh install gets an empty
        /// list.
        /// </summary>
        public List<BO.Product_BO> Order_Product_BO_Select()
        {
            try
            {
                Order_Product_BO_CreateTable();
            }
            catch (Exception)
            {
            }

            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Order_Product_BO.db"), true))
                {
                    var data = db.Table<BO.Product_BO>().ToList();
                    return data;
                }
            }
            catch (SQLite.SQLiteException) { return null; }
        }

        /// <summary>
        /// Reads one ordered row by _pid from the order file and returns an empty object when
        /// nothing matches.
        /// </summary>
        public BO.Product_BO Order_Product_BO_Select_Single(string _prdid)
        {
            BO.Product_BO _data = new BO.Product_BO();
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Order_Product_BO.db"), true))
                {
                    string sqltext = "select * from Product_BO where _pid=?";
                    // This method does not create the table, so a query on a missing table fails
                    // here. The inner catch handles that failure, and both catches leave _data as
                    // the empty object.
                    try
                    {
                        _data = db.Query<BO.Product_BO>(sqltext, _prdid).FirstOrDefault() ?? _data;
                    }
                    catch (SQLite.SQLiteException)
                    {
                    }
                }
            }
            catch (SQLite.SQLiteException) { }
            return _data;
        }

        /// <summary>
        /// Removes an item from the order by product id.
        /// </summary>
        public bool Order_Product_BO_Delete_Single(string _prdid)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Order_Product_BO.db"), true))
                {
                    string sqltext = "delete from Product_BO where _pid=?";
                    // Runs the DELETE through Query and discards the empty result. Every row with
                    // this _pid is removed, and true is returned whether or not any row existed.
                    var data = db.Query<BO.Product_BO>(sqltext, _prdid);
                    return true;
                }
            }
            catch (SQLite.SQLiteException) { return false; }
        }

        /// <summary>
        /// Empties the whole order file; the catalogue in Product_BO.db is not affected.
        /// </summary>
        public bool Order_Product_BO_Delete_All()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Order_Product_BO.db"), true))
                {
                    db.DeleteAll<BO.Product_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException) { return false; }
        }
        #endregion

        #region Theme_BO
        /// <summary>
        /// Theme settings live in their own file, and Theme_BO_Select reads only the first row
        /// back.
        /// </summary>
        public bool Theme_BO_CreateTable()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Theme_BO.db"), true))
                {
                    db.CreateTable<BO.Theme_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Adds one theme row; it does not replace an existing one.
        /// </summary>
        public bool Theme_BO_Insert(BO.Theme_BO bo)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Theme_BO.db"), true))
                {
                    db.Insert(bo);
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns the first theme row, or a new empty Theme_BO if the table is empty or a SQLite
        /// error occurs; the error is not logged here.
        /// </summary>
        public BO.Theme_BO Theme_BO_Select()
        {
            BO.Theme_BO bo = new BO.Theme_BO();
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Theme_BO.db"), true))
                {
                    bo = db.Table<BO.Theme_BO>().ToList().FirstOrDefault() ?? bo;

                    return bo;
                }
            }
            catch (SQLite.SQLiteException)
            {
                return bo;
            }
        }

        /// <summary>
        /// Clears the stored theme so a new one can be inserted.
        /// </summary>
        public bool Theme_BO_Delete_All()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "Theme_BO.db"), true))
                {
                    db.DeleteAll<BO.Theme_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        #endregion

        #region LT_Customer_BO

        /// <summary>
        /// Creates the customer table in LT_Customer_BO.db.
        /// </summary>
        public bool LT_Customer_BO_CreateTable()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_Customer_BO.db"), true))
                {
                    db.CreateTable<BO.LT_Customer_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// Clears all customers.
        /// </summary>
        public bool LT_Customer_BO_Delete_All()
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_Customer_BO.db"), true))
                {
                    db.DeleteAll<BO.LT_Customer_BO>();
                    return true;
                }
            }
            catch (SQLite.SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// Bulk-loads customers.
        /// </summary>
        public bool LT_Customer_BO_Insert(List<BO.LT_Customer_BO> bo)
        {
            try
            {
                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_Customer_BO.db"), true))
                {
                    // Inserts the list in one transaction, so a failing row rolls back the whole
                    // list.
                    db.InsertAll(bo, true);
                    return true;
                }
            }
            catch (SQLite.SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds an optional filter from _oid, _lid and _ctype. Each field whose value is not the
        /// string "0" adds a condition, the conditions are joined with and, and each value goes
        /// into the argument list in the same order as its placeholder. With all three at "0",
        /// every customer is returned, sorted by _cnm.
        /// </summary>
        public List<BO.LT_Customer_BO> LT_Customer_BO_Select(BO.LT_Customer_BO _bo)
        {
            try
            {
                #region Fix Filter Data
                string _filter = "";
                List<object> _args = new List<object>();
                // A null field is not equal to "0", so it still adds a condition, bound to null;
                // SQL equality with null matches no row, so the result is then empty. A null _bo
                // throws NullReferenceException, which is not caught here.
                if (_bo._oid != (0).ToString())
                {
                    _filter = "where _oid=?";
                    _args.Add(_bo._oid);
                }
                if (_bo._lid != (0).ToString())
                {
                    // Whichever condition comes first opens with where, and later ones are
                    // appended with and. Example: _oid "0", _lid "4" and _ctype "2" give "where
                    // _lid=? and _ctype=?" with the arguments "4" and "2".
                    if (_filter == "")
                    {
                        _filter = "where _lid=?";
                    }
                    else
                    {
                        _filter += " and _lid=?";
                    }
                    _args.Add(_bo._lid);
                }
                if (_bo._ctype != (0).ToString())
                {
                    if (_filter == "")
                    {
                        _filter = "where _ctype=?";
                    }
                    else
                    {
                        _filter += " and _ctype=?";
                    }
                    _args.Add(_bo._ctype);
                }
                #endregion

                using (var db = new SQLite.SQLiteConnection(Path.Combine(db_path, "LT_Customer_BO.db"), true))
                {
                    // The filter sits between the table name and ORDER BY; with no filter, the
                    // text simply has two spaces there, which SQLite accepts.
                    var data = db.Query<BO.LT_Customer_BO>("select * from LT_Customer_BO " + _filter + " order by _cnm", _args.ToArray());
                    return data;
                }
            }
            catch (SQLite.SQLiteException) { return null; }
        }

        #endregion

    }
}
