using System;
using System.Collections.Specialized;
using System.Web;
using System.Text.RegularExpressions;

namespace Coral.Components
{
	/// <summary>
	/// Summary description for String functions.
	/// </summary>
	public partial class StringFunctions
	{
		/// <summary>
		/// Check query string parameters and get new query string
		/// </summary>
		/// <param name="QueryString">Current query string</param>
		/// <param name="ParameterName">Key of parameter in query string, that should be changed or added</param>
		/// <param name="ParameterValue">New value of parameter</param>
		/// <returns>New query string with all changes</returns>
		public static string CheckAndRebuildQS(string QueryString, string ParameterName, string ParameterValue)
		{
			string[] Keys;
			string[] Values;
			string[] Pairs;
			if (QueryString.Length>0)
					//строка запроса не пуста
				if(QueryString.IndexOf("&")!=-1)//пространственный символ разбиения есть в строке
					//это разбитие строки запроса на массив опираясь на него даёт
					//возможность разбить её на ключи и значения
					Pairs=QueryString.Split('&');
				else//пространственного символа нет, то разбиение не получится, потому
					//вырождаем строку в массив одного элемента
					Pairs=new string[1]{QueryString};
			else//здесь если строка запроса пуста, то мы добавляем в неё параметры, что
				//указаны в аргументах
				return CheckAndRebuildQS(FillQueryString(new string[1]{ParameterName},new string[1]{ParameterValue}),ParameterName,ParameterValue);

			Keys=new string[Pairs.Length];
			Values=new string[Pairs.Length];
			for (int i=0;i<Pairs.Length;i++)
			{
				string[] Splitarray=Pairs[i].Split('=');
				if (Splitarray.Length>1)//2 части, значит есть и ключ, и значение
				{
					Keys[i]=Splitarray[0];
					Values[i]=Splitarray[1];
				}
				else
				{//значения нет, ставим пустое значение
					Keys[i]=Splitarray[0];
					Values[i]="";
				}
			}//собрали строку на Key Value под этими номерами, теперь нужно собрать её
			return CheckAndRebuildQS(FillQueryString(Keys,Values),ParameterName,ParameterValue);
		}

		/// <summary>
		/// проверяет строку запроса для URI, если таких ключей врятли, что не будет их добавит. 
		/// </summary>
		/// <param name="Uri">URI объект с внутренними корректными полями</param>
		/// <param name="queryParameters">строка с параметрами, что нужно гарантированно объявить. формат ключ=значение&и так далее</param>
		/// <returns></returns>
		public static string CheckAndRebuildUri(System.Uri Uri, string queryParameters)
		{
			string newQS=Uri.Query;
			if((newQS != null && newQS!=String.Empty) || (queryParameters != null && queryParameters != String.Empty))//в строке запроса или в параметрах есть значения
			{
				if(newQS.StartsWith("?"))
					newQS=newQS.Substring(1);
				string[] sourcePairs=queryParameters.Split('&');
				foreach(string pair in sourcePairs)
				{
					string [] pairAr=pair.Split('=');
					if(pairAr[0].Length>0)
						if(pairAr.Length>1)
							newQS= CheckAndRebuildQS(newQS,pairAr[0], pairAr[1]);
						else
							newQS= CheckAndRebuildQS(newQS,pairAr[0],"");
				}
				newQS= "?"+newQS;//протаскиваем ? обратно
			}
			string oldPath=Uri.AbsoluteUri;
			string sourcePath=oldPath.Split('?')[0];
			return sourcePath+newQS;
		}
		/// <summary>
		/// Проверяет параметр в коллекции QueryString, где нет строки и нет разбора, за счет
		/// того, что коллекция модифицируется при кажном добавлении нового значения
		/// </summary>
		/// <param name="QueryString">Коллекция заполненная строки запроса(или любая другая)</param>
		/// <param name="ParameterName">Ключ для проверки на существование</param>
		/// <param name="ParameterValue">Значение, если ключа нет добавляется оно</param>
		/// <returns></returns>

		public static string CheckAndRebuildQS(NameValueCollection QueryString, string ParameterName, string ParameterValue)
		{
			NameValueCollection NewQS=new NameValueCollection(QueryString);

			string [] Keys= NewQS.AllKeys;

			int index1 = FindInQS(Keys,ParameterName);//ключ
			int index2 = FindInQS(Keys,ParameterValue);// и значение

			if (index1 >= 0 && index2 >= 0)
			{// сначала если и ключ и значение есть, то мы вытаскиваем слово,по какое сделали 
				//ремап (в случае с IIS его нет)
				int indexRealParameter = FindInQS(Keys,NewQS[index1]);
				NewQS = AddToQS(NewQS, indexRealParameter, index1, index2);
				NewQS.Remove(ParameterName);//удаляем реальные объявления и добавляем параметры до.
				NewQS.Remove(ParameterValue);
				return MakeString(NewQS);
			}
			else
			{
				if (index1>=0)
				{// если есть только ключ, ставим ему новое значение
					NewQS.Set(ParameterName,ParameterValue);
					return MakeString(NewQS);
				}
				// если и этого нет, просто добавляем пару
				NewQS.Add(ParameterName,ParameterValue);
				return MakeString(NewQS);
			}
		}
		/// <summary>
		/// Функция формирующая по пришедшим массивам ключей и значений коллекцию 
		/// </summary>
		/// <param name="Keys">ключи</param>
		/// <param name="Values">Значения</param>
		/// <returns></returns>
		private static NameValueCollection FillQueryString(string[] Keys, string [] Values)
		{
			NameValueCollection result=new NameValueCollection();
			for (int i=0;i<Keys.Length;i++)
				result.Add(Keys[i],Values[i]);
			return result;
		}

		private static int FindInQS(string[] Array,string ParameterName)
		{
			string QSNameLowerCase = ParameterName.ToLower();
			for (int index = 0; index < Array.Length; index++)
				if (Array[index].ToLower()==QSNameLowerCase)
					return index;
			return -1;	
		}

		private static NameValueCollection AddToQS(NameValueCollection QS, int indexRealParameter, int indexParameter, int indexValue)
		{
			if (indexRealParameter >= 0)
				QS.Set(QS[indexRealParameter],QS[indexValue]);
			else
				QS.Add(QS[indexParameter],QS[indexValue]);
			return QS;
		}

		private static string MakeString(NameValueCollection QS)
		{
			string result = "";
			for (int i=0;i< QS.Count;i++)
				foreach (string value in QS.GetValues(i))
					result+= QS.GetKey(i) + "=" + value + "&"; 
		
			return result.Substring(0,result.Length-1);
		}
		/// <summary>
		/// Функция санитайзер в своем чистом виде. Нужна для JavaScript и чтобы задавать без \ для
		/// того, чтобы корректно отображать спец символы.
		/// </summary>
		/// <returns>исправленная строка</returns>
		public static string RepairInvalidCharactersInJSStrings(string RepairedString)
		{
			RepairedString = Regex.Replace(RepairedString, "[\\f\\n\\r\\t\\v]", string.Empty);
			RepairedString = RepairedString.Replace("\\'", "'");
			RepairedString = RepairedString.Replace("\\\"", "\"");
			RepairedString = RepairedString.Replace("\\", "\\\\");
			RepairedString = RepairedString.Replace("'", "\\'");
			RepairedString = RepairedString.Replace("\"", "\\'\\'");
			return RepairedString;
		}

		public static string CutText(string _Value, int _Count)
		{
			if( _Value!= string.Empty && _Value !=null )
				if( _Count > 3 )
					if( _Value.Length > _Count )
						return _Value.Substring( 0, _Count - 3 ) + "...";
					else
						return _Value;
				else
					return "...";
			else
				return string.Empty;
		}
	}
}
