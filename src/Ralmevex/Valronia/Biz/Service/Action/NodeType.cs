/*
 * Internal kinds of nodes, covering job end status, paper and media, toner colours, function,
 * service, communication, job and account data.
 */
using System;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    enum NodeType
    {
        JOBENDSTATUS,
        JOBENDSTATUSDETAIL,
        PAPERSIZE,
        DUPLEX,
        MULTIPAGE,
        TONERCYAN,
        TONERMAGENTA,
        TONERYELLOW,
        TONERBLACK,
        TONERWHITE,
        TONERCLEAR,
        MEDIATYPE,
        MEDIAWEIGHT,
        FUNCTION,
        SERVICE,
        COMMUNICATIONMODE,
        PRINTJOBTYPE,
        ACCOUNTTYPE,
        SCANPAGEPRINTINFO
    }
}
