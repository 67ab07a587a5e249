// 편대전 진행 정보
public class StageData
{
	public int floor;	// 남은 층
}
