/*
 * Collects an on-screen log. Init subscribes to Unity's threaded log callback. Each normal,
 * warning or error message is appended to a StringBuilder as a timestamped line wrapped in a
 * rich-text color tag. ShowLog toggles the panel and copies the buffer into the Text when it is
 * shown. With activeLog off, every method returns early and Init hides the first child.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System;

public class HelperLog : MonoBehaviour
{
	StringBuilder	builder;
	[SerializeField] Text		logText;
	[SerializeField] GameObject	logPanel;
	[SerializeField] bool 		activeLog;

	public void Init()
	{
		builder = new StringBuilder();

		// This callback can fire from any thread, so it only appends to the builder; the Text is
		// updated only in ShowLog.
		Application.logMessageReceivedThreaded += Application_logMessageReceivedThreaded;

		if (!activeLog)
			transform.GetChild(0).gameObject.SetActive(false);
	}

	void Application_logMessageReceivedThreaded (string condition, string stackTrace, LogType type)
	{
		if (!activeLog) return;

		// Assert and Exception messages match no case and are not recorded.
		switch(type)
		{
		case LogType.Log:
			LogNormal(condition);
			break;
		
		case LogType.Error:
			LogError(condition, stackTrace);
			break;
		
		case LogType.Warning:
			LogWarning(condition);
			break;
		}
	}

	public void LogNormal(string log)
	{
		if (!activeLog) return;

		builder.Append("<color=white>[")
			.Append(DateTime.Now.ToString())
			.Append("]")
			.Append(log)
			.Append("</color>")
			.AppendLine();
	}

	public void LogWarning(string log)
	{
		if (!activeLog) return;

		builder.Append("<color=yellow>[")
			.Append(DateTime.Now.ToString())
			.Append("]")
			.Append(log).Append("</color>").AppendLine();
	}

	public void LogError(string log, string extras = "")
	{
		if (!activeLog) return;

		builder.Append("<color=red>[")
			.Append(DateTime.Now.ToString())
			.Append("]")
			.Append(log)
			.Append(" - e : ").Append(extras)
			.Append("</color>").AppendLine();
	}

	public void ShowLog(bool show)
	{
		if (!activeLog) return;

		logPanel.SetActive(show);

		if (show)
		{
			logText.text = builder.ToString();
		}
	}
}
