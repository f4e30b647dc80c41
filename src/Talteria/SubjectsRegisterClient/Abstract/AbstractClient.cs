/*
 * Base for clients that fill a shared Company object. Initialize reads configuration and must run
 * before Process, which calls the subclass's ProcessClient and turns any exception from it into a
 * log entry and a false result. Settings come from appSettings under keys prefixed with the
 * concrete class name, and the CanBeSet overloads use the overwrite flag passed to Initialize.
 */
using System;
using System.Configuration;
using System.IO;

namespace Talteria.SubjectsRegisterClient.Abstract
{
	public abstract class AbstractClient
	{
		private bool m_Initialized;
		private string m_LogFilePath;
		protected bool m_OverwriteInfos;
		protected int m_RequestTimeout;

		public AbstractClient()
		{
		}

		public void Initialize(bool overwriteInfos)
		{
			// The log path is read before InitializeClient so that later failures can be logged;
			// if either read throws, m_Initialized stays false and Process keeps refusing.
			m_LogFilePath = GetConfigurationParameterAsString("LogFilePath");
			m_OverwriteInfos = overwriteInfos;

			InitializeClient();

			m_Initialized = true;
		}

		protected virtual void InitializeClient()
		{
			m_RequestTimeout = GetConfigurationParameterAsInt32("RequestTimeout");
		}

		/// <summary>
		/// Returns true only when ProcessClient finishes without throwing; fields it set on company
		/// before a failure are kept, not undone.
		/// </summary>
		public bool Process(ref Talteria.SubjectsRegisterClient.Infos.Company company)
		{
			if (!m_Initialized)
				throw new Exception("Subjects Register Client was not initialized. Call 'Initialize' method prior to 'Process' method.");

			bool hasErrors;
			try
			{
				ProcessClient(ref company);
				hasErrors = false;
			}
			catch (Exception e)
			{
				this.LogEception(new Exception(string.Format("Error occured while processing company with RegistrationNumber = '{0}'.", company.Header.RegistrationNumber), e));
				hasErrors = true;
			}

			return !hasErrors;
		}

		protected abstract void ProcessClient(ref Talteria.SubjectsRegisterClient.Infos.Company company);

		protected string GetConfigurationParameterAsString(string parameterName)
		{
			// The key is the runtime class name, an underscore and the parameter, for example
			// MfcrResClient_ServerUrl; a missing or empty value throws.
			string value = ConfigurationSettings.AppSettings[string.Format("{0}_{1}", this.GetType().Name, parameterName)];
			if (value == null || value == string.Empty)
				throw new ConfigurationException(string.Format("Invalid Subjects Register Client configuration. Parameter '{0}_{1}' of type 'String' is missing or invalid.", this.GetType().Name, parameterName));
			return value;
		}

		protected int GetConfigurationParameterAsInt32(string parameterName)
		{
			int value;
			try
			{
				value = Int32.Parse(ConfigurationSettings.AppSettings[string.Format("{0}_{1}", this.GetType().Name, parameterName)]);
			}
			catch (Exception e)
			{
				throw new ConfigurationException(string.Format("Invalid Subjects Register Client configuration. Parameter '{0}_{1}' of type 'Int32' is missing or invalid.", this.GetType().Name, parameterName), e);
			}
			return value;
		}

		/// <summary>
		/// Refuses empty new values, and keeps a non-empty old value unless overwriting was
		/// enabled, so with overwriting off the first non-empty value written wins.
		/// </summary>
		protected bool CanBeSet(string oldValue, string newValue)
		{
			if (newValue == null || newValue == String.Empty)
				return false;
			else if (oldValue != null && oldValue != String.Empty && !m_OverwriteInfos)
				return false;
			return true;
		}

		/// <summary>
		/// Like the string overload, an empty newValue never replaces anything and never reaches the date parse.
		/// </summary>
		protected bool CanBeSet(NullableTypes.NullableDateTime oldValue, string newValue)
		{
			if (newValue == null || newValue == String.Empty)
				return false;
			else if (!oldValue.IsNull && !m_OverwriteInfos)
				return false;
			return true;
		}

		protected void LogEception(Exception e)
		{
			string textToLogg = this.GetExceptionDetail(e);
			this.AppendToLog(textToLogg);
		}

		protected string GetExceptionDetail(Exception e)
		{
			return e.ToString();
		}

		protected void AppendToLog(string textToLog)
		{
			// Opens the file in append mode for each entry, creating it if absent; an entry is a
			// timestamp and class name, then the text between two 40-dash rules.
			using (StreamWriter sw = File.AppendText(m_LogFilePath))
			{
				sw.WriteLine("{0} - {1}", DateTime.Now.ToString(), this.GetType().Name);
				sw.WriteLine(String.Empty.PadRight(40, '-'));
				sw.WriteLine(textToLog);
				sw.WriteLine(String.Empty.PadRight(40, '-'));
				sw.WriteLine();
			}
		}
	}
}
