/*
 * Loads the model names and explanations for the note panel from a SQLite file at Database/Info.db
 * under Application.dataPath. Start reads every row of the Info table once and fills two
 * dictionaries keyed by the name_en column. NoteCtrl then looks these up by the selected
 * GameObject's name.
 */
using System.Collections.Generic;
using Mono.Data.SqliteClient;
using System.Data;

using UnityEngine;

public class LoadDate:Singleton<LoadDate> {
    private Dictionary<string, string> mModelsNameCn = new Dictionary<string, string>();
    private Dictionary<string, string> mModelsExplanation = new Dictionary<string, string>();

    void Start ()
    {
        Load();
    }

    void Load ()
    {
        string nConnectStr = "URI=file:" + Application.dataPath + "/Database/Info.db";
        Debug.LogWarning(nConnectStr);
        using(SqliteConnection connection = new SqliteConnection(nConnectStr))
        {
            connection.Open();
            using (IDbCommand com = connection.CreateCommand())
            {
                com.CommandText = "select * from Info";
                using IDataReader reader = com.ExecuteReader();
                while (reader.Read())
                {
                    // The as cast gives null for a NULL column, and a null name_en would make
                    // ContainsKey throw.
                    string nNameEn = reader["name_en"] as string;
                    string nNameCn = reader["name_cn"] as string;
                    string nExplanation = reader["explanation"] as string;

                    // In both maps the first row for a given name_en wins and later duplicates are
                    // ignored, so both maps hold the same keys.
                    if (!mModelsNameCn.ContainsKey(nNameEn))
                    {
                        mModelsNameCn.Add(nNameEn, nNameCn);
                    }
                    if(!mModelsExplanation.ContainsKey(nNameEn))
                    {
                        mModelsExplanation.Add(nNameEn, nExplanation);
                    }
                    
                }

                connection.Close();
            }
        }
    }

    public Dictionary<string,string> GetModelsNameCn()
    {
        return mModelsNameCn;
    }
    public Dictionary<string, string> GetModelsExplanation()
    {
        return mModelsExplanation;
    }
}
