/*
 * Shows recent log messages on an on-screen label for a limited time. Log finds or spawns the
 * object tagged Logger, turns its panel on and queues a numbered entry. Each frame, Update
 * rewrites the label from the queue, drops entries older than showPeriod seconds and hides the
 * panel once the queue is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

[AddComponentMenu("GameUtil/Logger")]
public class Logger : MonoBehaviour 
{
    static private GameObject _prefab;
	/// <summary>
	/// 메시지를 출력할 최대 시간.
	/// </summary>
    public float showPeriod = 1f;

    private UILabel _label = null;

	private List<LoggingData> _loggingList = new List<LoggingData>();

    private sealed class LoggingData
    {
        public long serialID = 0;
        public string text = "";
        public float loggingTime = 0f;
    }
    private long _serialCounter = 0;

    void Start()
    {
        _label = GetComponentInChildren<UILabel>();
    }

    void Update()
    {
        // The label keeps its last text; hiding the panel is what removes it from view.
        if (_loggingList.Count == 0)
        {
            UIPanel panel = gameObject.GetComponent<UIPanel>();
            panel.enabled = false;

            return;
        }
        else
        {
            enabled = true;
        }

        StringBuilder builder = new StringBuilder();

        foreach (LoggingData data in _loggingList)
        {
            builder.AppendLine(string.Format("{0} {1}", data.serialID, data.text));
        }

        _label.text = builder.ToString();

        // Pruning runs after the label is written; an entry logged at 5.0 with showPeriod 1 stays
        // while Time.time is below 6.0.
        _loggingList = _loggingList.FindAll(data =>
        {
            return Time.time < data.loggingTime + showPeriod;
        });

    }

    public static void Log(string text)
    {   
        GameObject let = GameObject.FindGameObjectWithTag("Logger");
        if (let == null)
        {
            let = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.logger.transform);
            let.transform.parent = GameObject.FindGameObjectWithTag("RootPanel").transform;
        }

        UIPanel panel = let.GetComponent<UIPanel>();
        panel.enabled = true;

        Logger logger = let.GetComponentInChildren<Logger>();
        // Serial numbers count up per Logger instance, starting at 1.
        LoggingData data = new LoggingData() { text = text, loggingTime = Time.time, serialID = ++logger._serialCounter };
        logger._loggingList.Add(data);
    }
}
