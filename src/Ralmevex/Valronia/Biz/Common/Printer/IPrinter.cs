/*
 * Declares what a printer object offers: reading, saving and deleting its properties, either as
 * loose single values or as dated tables of rows, and refreshing them from the device or the
 * remote database. Table queries return a list of rows, and each row is a list of IPrinterProperty
 * entries. The interface also tracks status fields such as connection, legacy, logon and log-error
 * state. It hands out per-printer access and job-log controllers and the printer's parent groups.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ralmevex.Valronia.Biz.Printer;

namespace Ralmevex.Valronia.Biz.Common.Printer
{
    public interface IPrinter
    {
        void Delete();

        /// <summary>
        /// Takes only the table name and returns one flat list rather than a list of rows.
        /// </summary>
        List<IPrinterProperty> GetListProperties(string propertyInfoName);
        /// <summary>
        /// 从指定日取得一张表属性
        /// </summary>
        /// <param name="propertyInfoName">表名</param>
        /// <param name="fromDate">指定日</param>
        /// <returns>某表的指定属性</returns>
        List<List<IPrinterProperty>> GetListProperties(string propertyInfoName, DateTime? fromDate);
        /// <summary>
        /// 从指定日取得到指定日的某表属性
        /// </summary>
        List<List<IPrinterProperty>> GetListProperties(string propertyInfoName, DateTime? fromDate, DateTime? endDate);

        /// <summary>
        /// 获取指定表名,指定时间之后的指定属性值（如：GetListProperties("FaxJobLog", null, "JobLog.TerminalID")或者GetListProperties("FaxJobLog", null, "*")默认为星号，全部属性值）
        /// </summary>
        /// <param name="propertyInfoName">表名</param>
        /// <param name="fromDate">指定时间</param>
        /// <param name="column">属性名</param>
        /// <returns>所有属性</returns>
        List<List<IPrinterProperty>> GetListProperties(string propertyInfoName, DateTime? fromDate, string column);
        /// <summary>
        /// Combines a date window with the column selector, and both dates are nullable.
        /// </summary>
        List<List<IPrinterProperty>> GetListProperties(string propertyInfoName, DateTime? fromDate, DateTime? endDate, string column);


        /// <summary>
        /// The delete overloads mirror the GetListProperties overloads, narrowing by table, start
        /// date, end date and column.
        /// </summary>
        void DeleteListProperties(string propertyInfoName);

        void DeleteListProperties(string propertyInfoName, DateTime? fromDate);

        void DeleteListProperties(string propertyInfoName, DateTime? fromDate, DateTime? endDate);


        /// <summary>
        /// 初始化删除
        /// </summary>
        /// <param name="propertyInfoName">表名</param>
        /// <param name="fromDate">开始日</param>
        /// <param name="endDate">结束日</param>
        void ClearListProperties(List<string> propertyInfoName, DateTime? fromDate, DateTime? endDate);

        /// <summary>
        /// 初始化全表删除
        /// </summary>
        /// <param name="propertyInfoName">表名</param>
        void DeleteListPropertiesTheNew(string propertyInfoName);

        void DeleteListProperties(string propertyInfoName, DateTime? fromDate, string column);
        void DeleteListProperties(string propertyInfoName, DateTime? fromDate, DateTime? endDate, string column);

        /// <summary>
        /// The id is read back as an int, but SetPrinterID takes an object and reports acceptance
        /// as a bool; which object types are accepted is left to the implementation.
        /// </summary>
        int GetPrinterID();

        bool SetPrinterID(object printerID);
        
        List<IPrinterGroup> GetParents();
        DateTime GetUpdatetime();

        void Refresh();

        /// <summary>
        /// 更新远程数据库printer表，agentprinter表
        /// </summary>
        /// <param name="data">待更新信息</param>
        void RefreshAgentPrinter(Dictionary<int, Dictionary<string, string>> data);

        /// <summary>
        /// 执行SNMP+ 刷新
        /// </summary>
        void RefreshDBASynC();

        void RefreshDBASynCWakeUp();

        /// <summary>
        /// Takes the property-info name as an object rather than a string, unlike the other named
        /// overloads.
        /// </summary>
        void Refresh(object propertyInfoName);
       
        /// <summary>
        /// Save() takes no table argument, while Save(string) and SaveProperty(string) take a
        /// property-info name.
        /// </summary>
        void Save();
        void Save(string propertyInfoName);
        void SaveProperty(string propertyInfoName);
        /// <summary>
        /// Basic properties map strings to strings and can be read as a whole map or one key at a
        /// time; GetProperty and SetProperty handle loose values typed as object.
        /// </summary>
        void SetBasicProperty(string propertyName, string propertyValue);
        Dictionary<string, string> GetBasicProperty();
        string GetBasicProperty(string propertyName);
        object GetProperty(string propertyName);

        /// <summary>
        /// set散属性
        /// </summary>
        /// <param name="name">散属性名</param>
        /// <param name="value">散属性值</param>
        /// <returns>是否成功</returns>
        bool SetProperty(string name, object value);

        /// <summary>
        /// Returns the printer data as an ADO.NET DataTable.
        /// </summary>
        DataTable GetPrinterTable();

        IAccessController GetAccessController();

        IJobLogController GetJobLogController();

        /// <summary>
        /// 获取Agent代理机 SNMP+状态
        /// </summary>
        /// <returns>SNMP+状态</returns>
        string GetConnectStatus();
        /// <summary>
        /// Printer, connect and legacy status are each a string getter and setter pair.
        /// </summary>
        string GetprinterStatus();
        void SetprinterStatus(string printerStatus);
        /// <summary>
        /// 设置Agent代理机 SNMP+状态
        /// </summary>
        /// <param name="isConnect">SNMP+状态</param>
        void SetConnectStatus(string isConnect);

        /// <summary>
        /// The log-error state is set as a bool but read back as a string through
        /// GetPrinterLogError.
        /// </summary>
        void SetPrinterLogErrorStatus(bool isError);
        /// <summary>
        ///获取Agent代理机课金数据读取错误状态
        /// </summary>
        /// <returns>读取错误状态</returns>
        string GetPrinterLogError();
        /// <summary>
        /// 获取Agent代理机 Legacy状态
        /// </summary>
        /// <returns>Legacy状态</returns>
        string GetLegacyStatus();
        /// <summary>
        /// 设置Agent代理机 Legacy状态
        /// </summary>
        /// <param name="printerStatus">Legacy状态</param>
        void SetLegacyStatus(string printerStatus);

        string RefreshOpenAPIMode();

        bool GetAgentFlagP();

        PinterLogonStatus GetLogonStatus();
        void SetLogonStatus(PinterLogonStatus status);
        /// <summary>
        /// 判断打印机是否已存储
        /// </summary>
        bool GetIsSave();

        /// <summary>
        /// The same-printer id is a plain int getter and setter pair kept on the printer.
        /// </summary>
        int GetSamePrinterId();

        void SetSamePrinterId(int samePrinterId);
    }
}
