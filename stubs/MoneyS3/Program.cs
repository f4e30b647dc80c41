// Stand-in for the Money S3 accounting program (not to be had here). It keeps its agenda (firms,
// invoices, orders) as one MoneyData XML file, Agenda.xml, in its data folder (appSetting Agenda,
// else the folder Agenda beside the program), and answers the two command lines of the CRM link:
//   MoneyS3 /import <year> <file>   takes over the firms and orders of a MoneyData file that the
//                                   CRM wrote (the same partner code / document number replaces
//                                   what the agenda had);
//   MoneyS3 /export <year> <file>   writes a MoneyData file with the agenda's firms and the
//                                   invoices and orders issued in that year, for the CRM to read.
using System;
using System.Configuration;
using System.IO;
using System.Xml;

namespace MoneyS3
{
	class Program
	{
		static readonly string[] Lists = { "SeznamFaktPrij/FaktPrij", "SeznamFaktVyd/FaktVyd", "SeznamObjPrij/ObjPrij", "SeznamObjVyd/ObjVyd" };

		static int Main(string[] args)
		{
			if (args.Length != 3 || (args[0] != "/import" && args[0] != "/export"))
			{
				Console.Error.WriteLine("MoneyS3 /import|/export <year> <file>");
				return 1;
			}
			string folder = ConfigurationManager.AppSettings["Agenda"];
			if (folder == null || folder.Length == 0)
				folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Agenda");
			string agendaFile = Path.Combine(folder, "Agenda.xml");
			XmlDocument agenda = new XmlDocument();
			if (File.Exists(agendaFile))
				agenda.Load(agendaFile);
			else
				agenda.LoadXml("<MoneyData/>");
			if (args[0] == "/import")
			{
				XmlDocument data = new XmlDocument();
				data.Load(args[2]);
				Merge(agenda, data, "SeznamFirem/Firma", "KodPartn");
				Merge(agenda, data, "SeznamObjPrij/ObjPrij", "Doklad");
				Merge(agenda, data, "SeznamObjVyd/ObjVyd", "Doklad");
				Directory.CreateDirectory(folder);
				agenda.Save(agendaFile);
				Console.WriteLine("Money S3: " + data.SelectNodes("/MoneyData/SeznamFirem/Firma").Count + " firms taken over (" + args[1] + ")");
				return 0;
			}
			XmlDocument export = new XmlDocument();
			export.LoadXml("<MoneyData/>");
			foreach (XmlNode firm in agenda.SelectNodes("/MoneyData/SeznamFirem/Firma"))
				List(export, "SeznamFirem").AppendChild(export.ImportNode(firm, true));
			foreach (string list in Lists)
				foreach (XmlNode doc in agenda.SelectNodes("/MoneyData/" + list + "[starts-with(Vystaveno, '" + int.Parse(args[1]) + "')]"))
					List(export, list.Split('/')[0]).AppendChild(export.ImportNode(doc, true));
			string dir = Path.GetDirectoryName(Path.GetFullPath(args[2]));
			Directory.CreateDirectory(dir);
			export.Save(args[2]);
			return 0;
		}

		/// <summary>
		/// The agenda's list element of the name, made when missing.
		/// </summary>
		static XmlElement List(XmlDocument doc, string name)
		{
			XmlElement list = doc.DocumentElement[name];
			if (list == null)
				list = (XmlElement)doc.DocumentElement.AppendChild(doc.CreateElement(name));
			return list;
		}

		static void Merge(XmlDocument agenda, XmlDocument data, string path, string key)
		{
			string[] names = path.Split('/');
			foreach (XmlElement item in data.SelectNodes("/MoneyData/" + path))
			{
				XmlElement list = List(agenda, names[0]);
				XmlElement keyElement = item[key];
				if (keyElement != null)
					foreach (XmlElement old in list.SelectNodes(names[1]))
						if (old[key] != null && old[key].InnerText == keyElement.InnerText)
							list.RemoveChild(old);
				list.AppendChild(agenda.ImportNode(item, true));
			}
		}
	}
}
