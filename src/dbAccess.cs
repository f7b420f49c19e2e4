/*
 * Wraps a local SQLite database that is copied into persistentDataPath on first use, with SELECT
 * and UPDATE helpers that share one connection, command and reader held in fields. OpenDB must run
 * before ReadAll, ReadAll_two, setSql_three and setSql_foure, and CloseDB releases the three
 * shared objects afterwards. SingleSelectWhere, setSql_two, testcopy and docopy make both calls
 * themselves. testcopy fills the seventeen column lists from a query's rows, and docopy then
 * writes those values back into table wp. Values passed through myKey.Encrypto are stored and
 * matched in that transformed form.
 */
using Mono.Data.Sqlite;
using UnityEngine;
using System.Collections;
using System;
using System.Data;
using System.IO;

public class dbAccess : MonoBehaviour
{

	private string connection;
	private IDbConnection dbcon;
	private IDbCommand dbcmd;
	private IDataReader reader;
	private IDataReader reader2;
	/// <summary>
	/// Shared instance handed out by getBD.
	/// </summary>
	private static dbAccess g_BD;
	key myKey=new key();
    
    /// <summary>
    /// column1Values to column17Values hold result columns 0 to 16 of testcopy's query, in row
    /// order; nothing here clears them, so each testcopy call appends to what earlier calls left.
    /// </summary>
    public ArrayList column1Values = new ArrayList();
    public ArrayList column2Values = new ArrayList();
    public ArrayList column3Values = new ArrayList();
    public ArrayList column4Values = new ArrayList();
    public ArrayList column5Values = new ArrayList();
    public ArrayList column6Values = new ArrayList();
    public ArrayList column7Values = new ArrayList();
    public ArrayList column8Values = new ArrayList();
    public ArrayList column9Values = new ArrayList();
    public ArrayList column10Values = new ArrayList();
    public ArrayList column11Values = new ArrayList();
    public ArrayList column12Values = new ArrayList();
    public ArrayList column13Values = new ArrayList();
    public ArrayList column14Values = new ArrayList();
    public ArrayList column15Values = new ArrayList();
    public ArrayList column16Values = new ArrayList();
    public ArrayList column17Values = new ArrayList();
	public dbAccess()
	{
	}

    public static dbAccess getBD()
    {
        // A MonoBehaviour made with new compares equal to null, so the reference itself is tested.
        if ((object)g_BD == null)
        {
            g_BD = new dbAccess();
        }
        return g_BD;
    }

	public void OpenDB()
    {
        Debug.Log("Call to OpenDB:badthing.db");
        // The writable copy lives under persistentDataPath, and later opens reuse it once it
        // exists.
        string path = Application.persistentDataPath + "/badthing.db";
        if (!System.IO.File.Exists(path))
        {
            Debug.LogWarning("File \"" + path + "\" does not exist. Attempting to create from \"" + Application.dataPath + "!/assets/badthing.db"); //for Android
            // On Android the packaged database sits inside the application archive, so it is read
            // through a jar URL instead of a file path.
            WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + "badthing.db");  //this is the path to your StreamingAssets in android
            // Spins until the load completes, blocking the calling thread for the whole copy.
            while (!loadDB.isDone) { }
            // A failed load writes nothing, so no empty file is kept as the save and the next open
            // tries the copy again.
            if (loadDB.error != null)
            {
                throw new IOException("Could not copy the packaged database: " + loadDB.error);
            }
                                        // then save to persistentDataPath

            System.IO.File.WriteAllBytes(path, loadDB.bytes);
        }
        connection = "URI=file:" + path;
        
        Debug.Log("Stablishing connection to: " + connection);
        // Replaces dbcon, so every helper that runs after this uses the new connection.
        dbcon = new SqliteConnection(connection);
        dbcon.Open();
	}



    /// <summary>
    /// 统计某项数量
    /// </summary>
	public ArrayList SingleSelectWhere(string tableName, string itemToSelect, string col, string m_value)
    {
		// Opens at the start and calls CloseDB at the end, so it needs no earlier OpenDB and
		// leaves dbcon null afterwards.
		OpenDB();
        string sqlQuery = "SELECT " + itemToSelect + " FROM " + tableName + " WHERE " + col + "=" + m_value;
		
		dbcmd = dbcon.CreateCommand();
		dbcmd.CommandText = sqlQuery;
		reader = dbcmd.ExecuteReader();
		ArrayList arry=new ArrayList();
        while (reader.Read())
        {
            arry.Add(reader);
            
        }
		CloseDB();
        return arry;
	}

    /// <summary>
    /// Needs an open dbcon from OpenDB; the reader is also kept in the shared field, so CloseDB
    /// closes it, and the caller must finish reading before another helper replaces that field.
    /// </summary>
    public IDataReader ReadAll(string sql)
    {
        

        dbcmd = dbcon.CreateCommand();
        dbcmd.CommandText = sql;
        reader = dbcmd.ExecuteReader();

        return reader;
    }


    

    public IDataReader ReadAll_two(string tableName, string setCol, string searchCol, string searchValue)
    {
        // Only the search value is transformed and bound as a parameter; setCol, tableName and
        // searchCol go into the SQL text as given, so they must be valid identifiers.
        searchValue = myKey.Encrypto(searchValue);
        string sql = " SELECT "+setCol+" from " + tableName + " where " + searchCol + " = @searchValue";

        dbcmd = dbcon.CreateCommand();
        dbcmd.CommandText = sql;
        AddParameter(dbcmd, "@searchValue", searchValue);
        reader = dbcmd.ExecuteReader();

        return reader;
   }

    

	public ArrayList SelectAll(string tableName)
    {
        string dburl;
        // On iPhone the file is looked for in the Documents folder derived by
        // GetiPhoneDocumentsPath; on other platforms it is the copy under persistentDataPath.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {

            string filePath = GetiPhoneDocumentsPath(); // 当前应用程序根目录
            dburl = "URI=file:" + filePath + "/badthing.db";
        }
        else {
            dburl = "URI=file:" + Application.persistentDataPath + "/badthing.db"; // the copy OpenDB made
        }
        IDbConnection dbconn;
        // Uses a local connection, separate from dbcon, and closes it before returning, so the
        // shared fields are left untouched.
        dbconn = new SqliteConnection(dburl);
        dbconn.Open(); //Open connection to the database.

        

        string sqlQuery = "SELECT * FROM " + tableName ;

        Debug.Log(sqlQuery);
        IDbCommand dbcmd1;
        dbcmd1 = dbconn.CreateCommand();
        dbcmd1.CommandText = sqlQuery;
        IDataReader reader2;
        reader2 = dbcmd1.ExecuteReader();
        ArrayList arry = new ArrayList();
        while (reader2.Read())
        {
            Debug.Log("add");
        }
        reader2.Close();
        reader2 = null;
        dbcmd1.Dispose();
        dbcmd1 = null;
        dbconn.Close();
        dbconn = null;

        

        return arry;
	}

	/// <summary>
	/// Expects reader, dbcmd and dbcon all to be set; because each is nulled here, a second call or
	/// a call before any query throws NullReferenceException.
	/// </summary>
	public void CloseDB()
    {
		reader.Close();
		reader = null;
		dbcmd.Dispose();
		dbcmd = null;
		dbcon.Close();
		dbcon = null;
	}

    private static void AddParameter(IDbCommand command, string name, string value)
    {
        IDbDataParameter parameter = command.CreateParameter();
        parameter.ParameterName = name;
        // A null value is bound as an empty string, so every parameter carries a value.
        parameter.Value = value ?? string.Empty;
        command.Parameters.Add(parameter);
    }

    /// <summary>
    /// 表名，列名，列值，搜索列，搜索值
    /// </summary>
    public void setSql(string tableName, string setCol, string setValue, string searchCol, string searchValue)
    {
    }

    public void setSql_two(string tableName, string setCol, string setValue, string searchCol, string searchValue)
    {
        OpenDB();
        // Both values are transformed, so the row is found only if searchCol was stored with the
        // same transform.
        setValue = myKey.Encrypto(setValue);
        searchValue = myKey.Encrypto(searchValue);
        string sql = "update " + tableName + " set " + setCol + " = @setValue where " + searchCol + " = @searchValue";

        dbcmd = dbcon.CreateCommand();
        dbcmd.CommandText = sql;
        AddParameter(dbcmd, "@setValue", setValue);
        AddParameter(dbcmd, "@searchValue", searchValue);
        // ExecuteReader runs the UPDATE; the reader returns no rows but is kept so CloseDB can
        // close it.
        reader = dbcmd.ExecuteReader();
        CloseDB();
    }


    public void setSql_three(string tableName, string setCol, string setValue, string searchCol, string searchValue)
    {
        // Only setValue is transformed, so searchValue must match the column's raw stored text.
        // This method does not open or close dbcon, which lets many calls share one OpenDB, as
        // docopy does.
        setValue = myKey.Encrypto(setValue);
        
        string sql = "update " + tableName + " set " + setCol + " = @setValue where " + searchCol + " = @searchValue";

        dbcmd = dbcon.CreateCommand();
        dbcmd.CommandText = sql;
        AddParameter(dbcmd, "@setValue", setValue);
        AddParameter(dbcmd, "@searchValue", searchValue);
        reader = dbcmd.ExecuteReader();
        reader.Close();
        dbcmd.Dispose();
    }

    public void setSql_foure(string tableName, string setCol, string setValue, string searchCol, string searchValue)
    {
        // Neither value is transformed here; both are bound exactly as passed.
        string sql = "update " + tableName + " set " + setCol + " = @setValue where " + searchCol + " = @searchValue";
        // Equals is called on searchValue, so a null search value throws here before
        // AddParameter's null handling is reached.
        if (searchValue.Equals("10102"))
        {
            Debug.Log(sql);
        }
        dbcmd = dbcon.CreateCommand();
        dbcmd.CommandText = sql;
        AddParameter(dbcmd, "@setValue", setValue);
        AddParameter(dbcmd, "@searchValue", searchValue);
        reader = dbcmd.ExecuteReader();
        reader.Close();
        dbcmd.Dispose();
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void testcopy(string sql)
    {
        OpenDB();

        dbcmd = dbcon.CreateCommand();
        dbcmd.CommandText = sql;
        reader = dbcmd.ExecuteReader();
        key k = new key();
        dbAccess p = new dbAccess();

        // Every row must have at least 17 columns, since columns 0 through 16 are read
        // unconditionally.
        while (reader.Read())
        {
            
            var kl = reader.GetValue(0);
            Debug.Log(kl);
            column1Values.Add(kl);

            var kl1 = reader.GetValue(1);
            column2Values.Add(kl1);

            var kl2 = reader.GetValue(2);
            column3Values.Add(kl2);

            var kl3 = reader.GetValue(3);
            column4Values.Add(kl3);

            var kl4 = reader.GetValue(4);
            column5Values.Add(kl4);

            var kl5 = reader.GetValue(5);
            column6Values.Add(kl5);

            var kl6 = reader.GetValue(6);
            column7Values.Add(kl6);

            var kl7 = reader.GetValue(7);
            column8Values.Add(kl7);

            var kl8 = reader.GetValue(8);
            column9Values.Add(kl8);

            var kl9 = reader.GetValue(9);
            column10Values.Add(kl9);

            var kl10 = reader.GetValue(10);
            column11Values.Add(kl10);

            var kl11 = reader.GetValue(11);
            column12Values.Add(kl11);

            var kl12 = reader.GetValue(12);
            column13Values.Add(kl12);

            var kl13 = reader.GetValue(13);
            column14Values.Add(kl13);

            var kl14 = reader.GetValue(14);
            column15Values.Add(kl14);

            var kl15 = reader.GetValue(15);
            column16Values.Add(kl15);

            var kl16 = reader.GetValue(16);
            column17Values.Add(kl16);
            

        }


        CloseDB();
    }

    public void docopy()
    {
        OpenDB();
        // word[n] is paired with column(n+2)Values, that is result column n+1: word[2], "d", takes
        // column4Values (result column 3), up to word[15], "q", with column17Values.
        string[] word={"b","c","d","e","f","g","h","i","j","k","l","m","n","o","p","q"};
        // Each row of wp is found by column "a" equal to column1Values[i], the first result
        // column, and updated once per target column.
        for (int i = 0; i < column1Values.Count; i++)
        {
            // A NULL column comes back as DBNull, whose ToString is an empty string, so it is
            // written as the transformed empty string.
            setSql_three("wp", word[2], column4Values[i].ToString(), "a", column1Values[i].ToString());
            setSql_three("wp", word[3], column5Values[i].ToString(), "a", column1Values[i].ToString());
            setSql_three("wp",word[4], column6Values[i].ToString(), "a", column1Values[i].ToString());
            setSql_three("wp", word[5], column7Values[i].ToString(), "a", column1Values[i].ToString());
            setSql_three("wp", word[6], column8Values[i].ToString(), "a", column1Values[i].ToString());
            setSql_three("wp", word[7], column9Values[i].ToString(), "a", column1Values[i].ToString());
            setSql_three("wp", word[8], column10Values[i].ToString(), "a", column1Values[i].ToString());
            setSql_three("wp", word[9], column11Values[i].ToString(), "a", column1Values[i].ToString());
            setSql_three("wp", word[10], column12Values[i].ToString(), "a", column1Values[i].ToString());
            setSql_three("wp", word[11], column13Values[i].ToString(), "a", column1Values[i].ToString());
            setSql_three("wp", word[12], column14Values[i].ToString(), "a", column1Values[i].ToString());
            setSql_three("wp", word[13], column15Values[i].ToString(), "a", column1Values[i].ToString());
            setSql_three("wp", word[14], column16Values[i].ToString(), "a", column1Values[i].ToString());
            setSql_three("wp", word[15], column17Values[i].ToString(), "a", column1Values[i].ToString());
          
        }
        CloseDB();
    }




    public static string GetiPhoneDocumentsPath()
    {
        // 首先获取当前应用程序数据文件夹
        // 这是一个只读的文件夹，只用来保存程序运行必须的资源
        string strPath = Application.dataPath;
        // 正确的读写（存档、同步）目录是相对于应用程序的兄弟目录 Documents
        strPath = strPath.Substring(0, strPath.Length - 5);
        // With a data path of "/x/y/Game.app/Data", dropping five characters gives
        // "/x/y/Game.app", cutting at the last '/' gives "/x/y", and "/x/y/Documents" is returned.
        strPath = strPath.Substring(0, strPath.LastIndexOf('/'));
        return strPath + "/Documents";
    }
}
