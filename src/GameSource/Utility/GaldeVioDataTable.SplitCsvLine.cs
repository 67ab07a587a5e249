using System.Collections;

public partial class GaldeVioDataTable
{
    // csv 한 줄을 칼럼 목록으로 나눈다 (QCsvReader 와 같은 규칙).
    ArrayList SplitCsvLine(string line)
    {
        return QCsvReader.SplitCsvLine(line);
    }
}
