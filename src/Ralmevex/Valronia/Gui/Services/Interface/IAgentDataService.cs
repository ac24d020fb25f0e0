/*
 * Declares two disposable interfaces, IAgentDataServer and IAgentDataService, with identical
 * members. Each saves agent printer configuration either as per-integer-id maps of string
 * properties or as an XML string, and each call returns a bool.
 */
using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IAgentDataServer : IDisposable
    {
        /// <summary>
        /// 设置代理服务器参数
        /// </summary>
        /// <param name="configInfo"></param>
        /// <returns></returns>
        bool SaveAgentPrinterData(Dictionary<int, Dictionary<string, string>> configInfo);

        bool SaveAgentPrinter(string xmlAgentData);
    }

    public interface IAgentDataService : IDisposable
    {
        /// <summary>
        /// 设置代理服务器参数
        /// </summary>
        /// <param name="configInfo"></param>
        /// <returns></returns>
        bool SaveAgentPrinterData(Dictionary<int, Dictionary<string, string>> configInfo);

        bool SaveAgentPrinter(string xmlAgentData);
    }
}
