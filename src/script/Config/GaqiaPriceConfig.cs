/*
 * Reads the Gaqia_price table into the static m_gaqiaprice dictionary, with one Gaqiaprice per row
 * whose first cell is an integer.
 */
using System.Collections.Generic;
using CSVHelper;


public class Gaqiaprice
{
    public int m_LV;
    public int m_priceOne;
    public int m_priceTen;
    public int m_priceFifty;
}

public class Gaqia_Price : CsvLoader
{
    /// <summary>
    /// Keyed by load order starting at 0, not by m_LV: the first accepted row gets key 0 and the
    /// second gets key 1.
    /// </summary>
    public static Dictionary<int, Gaqiaprice> m_gaqiaprice = new Dictionary<int, Gaqiaprice>();

    public override string GetCsvFileName()
    {
        return "Gaqia_price";
    }
    public override void LoadFromCSV(List<CsvRow> rows)
    {
        if (null == rows)
        {
            return;
        }

        m_gaqiaprice.Clear();


        int temp = 0;
        int index = 0;
        foreach (CsvRow row in rows)
        {
            index = 0;

            string[] values = row.ToArray();

            Gaqiaprice gaqiaprice = new Gaqiaprice();
            if (values.Length == 0)
            {
               continue;
            }

            // A non-integer first cell, such as a header row, skips the row without using up a
            // key.
            if (int.TryParse(values[index], out gaqiaprice.m_LV) == false)
            {
                continue;
            }

            int.TryParse(values[index], out gaqiaprice.m_LV);
            ++index;
            // Price cells that are not integers become 0.
            int.TryParse(values[index], out gaqiaprice.m_priceOne);
            ++index;
            int.TryParse(values[index], out gaqiaprice.m_priceTen);
            ++index;
            int.TryParse(values[index], out gaqiaprice.m_priceFifty);
            m_gaqiaprice.Add(temp, gaqiaprice);
            ++temp;

        }

    }

}
