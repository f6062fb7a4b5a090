using NLog;
using System;
using System.IO;
using System.Runtime.Serialization;


namespace ReportsCollector.ReportInfo
{
    public class Serializer : ISerializer
    {
        static readonly Logger Log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Serialize data to xml file
        /// </summary>
        /// <param name="data">Data (name and value) to serialize to file</param>
        public void Serialize(ReportDataResult data)
        {
            try
            {
              
                Log.Info("Serializing started");
                DataContractSerializer reportSerializer = new DataContractSerializer(typeof(ReportDataResult));
                // Must match the folder built in TempFolderManager; the file fails to open if that
                // folder does not exist.
                string tempFolder = Path.GetTempPath() + string.Format("\\{0}", "melvaViaTemp"); //temporary folder path
                // FileMode.Create overwrites an earlier report with the same ReportName.
                using (FileStream fs = new FileStream(Path.Combine(tempFolder,data.ReportName+".garsavik"), FileMode.Create)) // create new file
                {
                    //Write report to file
                    reportSerializer.WriteObject(fs, data);
                }
                Log.Info("Serializing stop");
            }
            catch (Exception exception)
            {
               // Errors are logged only; the caller gets no sign that the file was not written.
               Log.Error("Problem wher application serializing data"+exception.Data);
            }
        }
    }
}
