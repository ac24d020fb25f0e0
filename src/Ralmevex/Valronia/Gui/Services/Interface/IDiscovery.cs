/*
 * Contract that scans for devices using one string argument and returns them as a list of
 * IPrinter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Printer;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IDiscovery : IDisposable
    {
        /// <summary>
        /// 获取设备列表
        /// </summary>
        /// <param name="broadcastIP">扫描范围</param>
        List<IPrinter> Discovery(string broadcastIP);
    }
}
