using System.Collections;
using System.Text;

public partial class QCsvReader
{
    //
    // CSV 한 줄을 칼럼 단위로 나눈다 (쉼표 구분, "..." 안의 쉼표와 "" 는 값으로 취급)
    //
    // Input   line  csv 한 줄 (끝의 '\r' 은 버린다)
    // Return  칼럼 문자열 목록 / 빈 줄이면 빈 목록
    //
    public static ArrayList SplitCsvLine(string line)
    {
        ArrayList fields = new ArrayList();
        if (line == null)
            return fields;

        line = line.TrimEnd('\r');
        if (line.Trim().Length == 0)
            return fields;

        StringBuilder field = new StringBuilder();
        bool inQuotes = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (inQuotes)
            {
                if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                {
                    field.Append('"');
                    i++;
                }
                else if (c == '"')
                    inQuotes = false;
                else
                    field.Append(c);
            }
            else if (c == '"')
                inQuotes = true;
            else if (c == ',')
            {
                fields.Add(field.ToString());
                field.Length = 0;
            }
            else
                field.Append(c);
        }
        fields.Add(field.ToString());

        return fields;
    }
}
