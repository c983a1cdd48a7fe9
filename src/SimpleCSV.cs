/*
 * Splits CSV text into rows on newlines and each row into fields on commas, skips the first row as
 * a header, and passes each row's fields to the callback. The string overload also skips empty
 * rows. The TextAsset overload does not, so a trailing newline gives one call with a single empty
 * field.
 */
using UnityEngine;

public class SimpleCSV
{

    // metohd는 Table의 Define 클래스의 Delegate.
    // SimpleCSV에서 해당 Delegate를 받아 DB에 Column 하나씩 갱신.
	public static void Load(TextAsset csv, AddDictionary method)
	{
        if (csv == null)
        {
            return;
        }
		string[] rows = csv.text.Split('\n');
		string[] cols = null;
		for(int i=1; i<rows.Length; ++i){
			cols = rows[i].Split(',');
			method(cols);
		}
	}

	public static void Load (string text, AddDictionary method)
	{
		if (text == null) 
		{
			return;
		}

		string[] rows = text.Split ('\n');
		string[] cols = null;

		for (int i = 1; i < rows.Length; i++)
		{
			if (string.IsNullOrEmpty(rows[i]))
			{
				continue;
			}

			cols = rows [i].Split (',');

			if (cols.Length == 0)
			{
				continue;
			}

			method (cols);
		}
	}
}
