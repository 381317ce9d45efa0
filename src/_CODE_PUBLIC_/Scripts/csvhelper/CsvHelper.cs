/*
 * Turns an encrypted CSV text resource into rows and gives table classes a common load path. Each
 * CsvLoader subclass instance adds itself to s_loader when constructed. Its Init passes the rows
 * from ParseCSV, or null when the resource is missing, to LoadFromCSV.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;

namespace CSVHelper
{
#region basic Csv loader
    public abstract class CsvLoader
    {
        public static List<CsvLoader> s_loader = new List<CsvLoader>();
        public CsvLoader()
        {
            s_loader.Add(this);
        }
        public virtual void Init()
        {
            this.LoadFromCSV(CsvHelper.ParseCSV(GetCsvFileName()));
        }
        public abstract string GetCsvFileName();
        public abstract void LoadFromCSV(List<CsvRow> row);
    }
    #endregion
    public class CsvHelper
    {
        public static List<CsvRow> ParseCSV(string pathNameInResource)
        {
			string md5path = CryptHelper.UserMd5(pathNameInResource);
            // The resource is looked up under GC/ by the name CryptHelper.UserMd5 returns, not by
            // the plain name.
            TextAsset csvData = Resources.Load("GC/" + md5path, typeof(TextAsset)) as TextAsset;
			if (csvData)
			{
				string text = CryptHelper.DecryptString (csvData.text);
				byte[] array = System.Text.Encoding.UTF8.GetBytes (text);
				CsvFileReader cSVFileReader = new CsvFileReader (new MemoryStream (array));
                
				List<CsvRow> list = new List<CsvRow> ();
				CsvRow item;
				// A row is added before each ReadRow call, so the row from the final call that
				// returned false is also in the list; the loaders skip rows that have no cells.
				do 
				{
					item = new CsvRow ();
					list.Add (item);
				} while(cSVFileReader.ReadRow (item));

				// unload, and just reload it when it will be accessed
				Resources.UnloadAsset(csvData);

				return list;
			}
			
			return null;
		}
    }
    public class CsvRow : List<string>
    {
        public string LineText { get; set; }
    }
}
