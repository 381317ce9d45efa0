/*
 * Loads the game's configuration tables and UI icon atlases from asset bundles when the object
 * wakes. Awake resets the shared static flags, initialises GameConfig, then starts two coroutines
 * that run side by side. One decrypts each registered CSV and hands its parsed rows to that CSV's
 * loader; the other loads one atlas per icon name into the icon set. Each coroutine adds one to
 * ms_finishCount only on success, so callers poll IsFinish and ms_configError.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;

public class GameConfigLoader : MonoBehaviour
{
    /// <summary>
    /// A coroutine that stops on an error never increments this, so IsFinish stays false and
    /// ms_configError is set instead.
    /// </summary>
    public static int ms_finishCount = 0;
    public static bool IsFinish
    {
        get
        {
            return ms_finishCount >= 2;// 2 项
        }
    }

    /// <summary>
    /// One buffer reused for every CSV: it is cleared per file, so it ends holding the last file's
    /// rows.
    /// </summary>
    public List<CSVHelper.CsvRow> rows = new List<CSVHelper.CsvRow>();
    public static bool ms_configError = false;

    void Awake()
    {
        ms_finishCount = 0;
        ms_configError = false;
        GameConfig.Instance.Init();
        StartCoroutine(LoadResConfig());

        StartCoroutine(LoadResIcon());
    }

    IEnumerator LoadResConfig()
    {
        int nMax = CSVHelper.CsvLoader.s_loader.Count;
        for (int i = 0; i < nMax; ++i)
        {
            string filename = CSVHelper.CsvLoader.s_loader[i].GetCsvFileName();
            // The MD5 of the CSV file name is used both for the bundle file name and for the asset
            // name inside it.
            string strFilePath = ResourcePath.GetPath() + "GC/" + CryptHelper.UserMd5(filename) + ".assetBundle";

            WWW www = null;
            try
			{ 
				 www = new WWW(strFilePath);
			}
			catch{
				www = null;
			}
			if(www == null)
			{
				DebugConsole.IsOpen = true;
				DebugConsole.Log("ERR : "+strFilePath);
				// A request that cannot be created skips only this file and does not set
				// ms_configError.
				continue;
			}
            yield return www;
            while (!www.isDone)
            {
                yield return www;
            }
            if (www.assetBundle == null) // 这个CSV不存在
            {
                www = null;
                ms_configError = true;
                yield break;
            }

            TextAsset csvFile = www.assetBundle.Load(CryptHelper.UserMd5(filename), typeof(TextAsset)) as TextAsset;

            if (csvFile != null)
            {
                string contents = CryptHelper.DecryptString(csvFile.text);
                byte[] datas = Encoding.UTF8.GetBytes(contents);
                CSVHelper.CsvFileReader reader = new CSVHelper.CsvFileReader(new MemoryStream(datas));
                rows.Clear();
                CSVHelper.CsvRow row;
                // A row is added before ReadRow is tried, so the list always ends with the row
                // whose read failed; a 3-line file gives 4 entries.
                do
                {
                    row = new CSVHelper.CsvRow();
                    rows.Add(row);
                } while ( reader.ReadRow(row) );
                datas = null;
                contents = null;
                reader.Close();
                csvFile = null;reader = null;
                // Unloading loaded objects is harmless here because the text was already copied
                // into rows.
                www.assetBundle.Unload(true);
                www.Dispose(); www = null;
            }
            else
            {
                www.assetBundle.Unload(true);
                www.Dispose();
                www = null;

                ms_configError = true;

                yield break;
            }


            CSVHelper.CsvLoader.s_loader[i].LoadFromCSV(rows);
        }

        System.GC.Collect();
        
        ms_finishCount++;

        yield return null;
    }

    IEnumerator LoadResIcon()
    {
        string strFormat = ResourcePath.GetPath() + "UI/{0}.assetBundle";
        string strFilePath = string.Empty;

        int nMax = GameConfig.Instance.IconSet.strIcons.Length;
        for (int i = 0; i < nMax; ++i)
        {
            string strAssetName = GameConfig.Instance.IconSet.strIcons[i];
            strFilePath = string.Format(strFormat, strAssetName);

            WWW tmp_www = null;
            try
			{ 
				 tmp_www = new WWW(strFilePath);
			}
			catch{
				tmp_www = null;
			}
			if(tmp_www == null)
			{
				DebugConsole.IsOpen = true;
				DebugConsole.Log("ERR : "+strFilePath);
				continue;
			}

            yield return tmp_www;
            if (tmp_www.error != null)
            {
                tmp_www.Dispose();
                tmp_www = null;
                ms_configError = true;
                yield break;
            }

            AssetBundle tmp_assetBundle = tmp_www.assetBundle;
            tmp_www.Dispose();
            tmp_www = null;

            UIAtlas atlas = tmp_assetBundle.Load(strAssetName, typeof(UIAtlas)) as UIAtlas;

            // Passing false frees the bundle but keeps the loaded atlas usable, so it can be
            // stored next.
            tmp_assetBundle.Unload(false);
            // The slot index matches the atlas's position in strIcons.
            GameConfig.Instance.IconSet.SaveUIAtlas(i, atlas);
        }

        ms_finishCount++;

        yield return null;
    }
}
