/// <summary>
/// Serializable report of a finished run: score and kill totals, bombs, boosters, play time, boss
/// and enemy counters, mode flags, a parts list string, a start hash and the access token. Each
/// field with QCryptAttribute also carries QHashAttribute, while a few carry neither.
/// </summary>
[System.Serializable]
public class REQ_FINISH_V31
{
    [QHashAttribute]
    public string userid;
    [QCryptAttribute]
    [QHashAttribute]
    public long score;
    [QCryptAttribute]
    [QHashAttribute]
    public int core;
    [QHashAttribute]
    public int end_stage;
    [QCryptAttribute]
    [QHashAttribute]
    public int boss;
    [QHashAttribute]
    [QCryptAttribute]
    public int middle_boss;    
    [QHashAttribute]
    public int boss_kill;
    /// <summary>
    /// today_boss and season_boss carry no attribute.
    /// </summary>
    public int today_boss;
    public int season_boss;
    [QHashAttribute]
    [QCryptAttribute]
    public int kill;
    [QHashAttribute]
    [QCryptAttribute]
    public int playtime;
    [QCryptAttribute]
    [QHashAttribute]
    public int bomb;
    [QCryptAttribute]
    [QHashAttribute]
    public int playerbomb;
    [QCryptAttribute]
    [QHashAttribute]
    public int booster;            
    [QHashAttribute]
    public string flight;
    [QHashAttribute]
    public bool mission;    
    [QHashAttribute]
    public int gigabooster;
    [QHashAttribute]
    [QCryptAttribute]
    public int slowtime;                   
    [QHashAttribute]
    public int boss_id;
    /// <summary>
    /// Each attribute written at the end of a line applies to the first declaration on the next
    /// line, so get_score, get_combo and boss_count are hashed, while stage_level, mode, mode_clear
    /// and get_parts_list carry no attribute.
    /// </summary>
    [QHashAttribute]
    public int enemy_id;            [QHashAttribute]
    public long get_score;          [QHashAttribute]
    public int get_combo;           [QHashAttribute]
    public int boss_count;          public int stage_level;         public int mode;                public bool mode_clear;         public string get_parts_list;  
    [QHashAttribute]
    public string starthash;
    [QHashAttribute]
    public string accesstoken;
    /// <summary>
    /// Carries no attribute.
    /// </summary>
    public string playerkey;
}
