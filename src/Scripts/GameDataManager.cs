/*
 * Keeps the report card as an XDocument. Awake loads ReportCard.xml from the persistent data
 * folder, or starts an empty Resources root when that file is missing. SaveDataToXml adds one
 * MathsData element for each sum and then rewrites the whole file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using UnityEngine;

// ---- Keeps the sums solved for the report card in an xml file on the device ----
public class GameDataManager : Singleton<GameDataManager> {
	public XDocument xDocReport;

	private string ReportPath {
		get { return Path.Combine (Application.persistentDataPath, "ReportCard.xml"); }
	}

	void Awake (){
		if (File.Exists (ReportPath)) {
			xDocReport = XDocument.Load (ReportPath);
		} else {
			xDocReport = new XDocument (new XElement ("Resources"));
		}
	}

	public void SaveDataToXml (string equation, string modeName, int retry, string subModeName){
		DateTime now = DateTime.Now;
		// Date and time use the invariant culture, so the text is the same on any device locale;
		// the time is 12-hour with AM or PM.
		xDocReport.Root.Add (new XElement ("MathsData",
			new XAttribute ("Equation", equation),
			new XAttribute ("ModeName", modeName),
			new XAttribute ("Retry", retry),
			new XAttribute ("Date", now.ToString ("dd/MM/yyyy", CultureInfo.InvariantCulture)),
			new XAttribute ("time", now.ToString ("hh:mm tt", CultureInfo.InvariantCulture)),
			new XAttribute ("SubModeName", subModeName)));
		SaveReportData ();
	}

	public void SaveReportData (){
		// XDocument.Save throws when the folder is missing, so the folder is created first.
		Directory.CreateDirectory (Application.persistentDataPath);
		xDocReport.Save (ReportPath);
	}
}
