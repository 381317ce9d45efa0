/*
 * Loads a sensitive word list from the "SensitiveWords" CSV into static arrays and masks those
 * words in text. LoadFromCSV takes the first cell of each row, sorts the words longest first and
 * stores each word's sum of character codes. filter must run after the load, because it reads
 * those arrays. It uses the stored sums to skip most string comparisons before replacing matches.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;

public class SensitveW
{
	public string words;
}

public class SensitiveWords : CSVHelper.CsvLoader
{
	public override string GetCsvFileName()
	{
		return "SensitiveWords";
	}

	string[] values;
	List<string> temp_strin=new List<string>();
	// µÅ√Ë ˆ:µºµΩ¡–±Ì
	public override void LoadFromCSV(List<CSVHelper.CsvRow> rows)
	{
		if (rows == null)
		{
			return;
		}		
		values = new string[rows.Count];
		temp_strin.Clear();
		foreach (var v in rows)
		{		
			values = v.ToArray();
			if (values.Length == 0)
			{
				continue;
			}
			
			temp_strin.Add(values[0]);
		}
		//◊÷≥§∂»¥”¥Ûµ˝–°≈≈–Ú–ﬁ∏ƒŒ™∑¢ÀÕµƒÀ≥–Ú
		temp_strin.Sort(string_sort);
		
		m_senword_list = new string[temp_strin.Count];
		int temp_int=0;
		foreach(var v in temp_strin)
		{
			m_senword_list[temp_int]=v;
			temp_int+=1;
		}
		//…˙≥…÷µ
		m_checknum_list=new int[m_senword_list.Length];
		
		for(temp_int=0;temp_int<m_senword_list.Length;temp_int+=1)
		{
			// The checksum is the sum of the word's character codes; for example, "ab" gives 97 +
			// 98 = 195.
			m_checknum_list[temp_int]=0;
			for(int i=0;i<m_senword_list[temp_int].Length;i+=1)
			{
				m_checknum_list[temp_int]+=m_senword_list[temp_int][i];
			}
		}
	}
	
	/// <summary>
	/// Sorts longest first, so a word is masked before any shorter word it contains; for example,
	/// "abcd" is handled before "ab".
	/// </summary>
	private int string_sort(string a,string b)
	{
		return b.Length-a.Length;
	}
	

	public static string[]   m_senword_list;
	public static int[]		 m_checknum_list;

	//πÿº¸◊÷π˝¬ÀÕ˘Ãÿ¿∏
	public static string filter(string txt, bool onlyCheckExist=false)
	{
		string str = txt;	
		
		int totalLen = str.Length;	
		//µ±«∞ µ˜◊÷∑˚¥Æ
		int[,] sum=new int[totalLen,totalLen];
		for(int i=0; i<totalLen; i+=1)
		{
			sum[i,0]=str[i];
		}
		//◊Ó≥§ £¨”Ÿ÷∏»´≤ø
		for(int i=totalLen-1;i>=0;i-=1)
		{
			for( int j=1;j<totalLen-i;j+=1)
			{
				sum[i,j]=sum[i+1,j-1]+sum[i,0];
			}
		}

		
		//º‡≤‚¥ ¿Ô
		int maxlen = m_senword_list.Length;
		int paolen,filterData,stropLen;
		
		//º”«ø∑˛Œ€∆˜–‘ƒ‹£¨¿œ±£»¸º∏◊÷µƒ‘À—‘
		for(int i=0; i<maxlen; i+=1)
		{
			filterData = m_checknum_list[i];
			//◊“¥Æ≥§∂»
			paolen = m_senword_list[i].Length;
			//◊∑∏˙£®ªπ ˚3©¨∂ºÀ„£©£¨±»»Ástr=ƒ„πÍ√∞£¨txt=ƒ„πÍ£¨◊‘º∫π˝¬À
			stropLen = totalLen - paolen;
			for(int j=0; j<= stropLen; j+=1)
			{
				//◊üÀÆÓÃÔÀ£∫≥§∂»µÕ”⁄“ª…Ìµƒ◊÷∑˚¥Æ≤ª”√—ÿπ˝¬À
				if(sum[j,paolen-1]==filterData && string.Compare(m_senword_list[i],txt.Substring(j,paolen)) == 0)
				{
					// In check mode, a null return signals that a sensitive word was found.
					// Otherwise every occurrence is replaced with three asterisks and the scan
					// continues.
					if(onlyCheckExist)
					{
						sum=null;
						return null;
					}
					str = str.Replace(m_senword_list[i],"***");
				}
			}
		}

		sum=null;
		return str;
	}
	///
	////////////////////////////////////////////////////////////////////////////
	
}
