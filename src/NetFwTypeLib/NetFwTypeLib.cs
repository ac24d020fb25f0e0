/*
 * Declares COM interop types for the Windows Firewall manager that ServiceController uses to open
 * and close TCP ports. Each interface carries its COM GUID and [TypeIdentifier], so the runtime
 * matches it by identity with the firewall type library's types. Calls run from
 * INetFwMgr.LocalPolicy to INetFwPolicy.CurrentProfile to INetFwProfile.GloballyOpenPorts, whose
 * Add takes an INetFwOpenPort entry and whose Remove takes a port and protocol.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace NetFwTypeLib
{
    [TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_IP_PROTOCOL_")]
    public enum NET_FW_IP_PROTOCOL_
    {
        /// <summary>
        /// TCP 6 and UDP 17 are the IP protocol numbers; ServiceController passes only TCP.
        /// </summary>
        NET_FW_IP_PROTOCOL_TCP = 6,
        NET_FW_IP_PROTOCOL_UDP = 17,
        NET_FW_IP_PROTOCOL_ANY = 256
    }

    [TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_SCOPE_")]
    public enum NET_FW_SCOPE_
    {
        NET_FW_SCOPE_ALL = 0,
        NET_FW_SCOPE_LOCAL_SUBNET = 1,
        NET_FW_SCOPE_CUSTOM = 2,
        NET_FW_SCOPE_MAX = 3
    }

    [ComImport]
    [Guid("F7898AF5-CAC4-4632-A2EC-DA06E5111AF2")]
    [TypeIdentifier]
    public interface INetFwMgr
    {
        [DispId(1)]
        INetFwPolicy LocalPolicy
        {
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [ComImport]
    [Guid("174A0DDA-E9F9-449D-993B-21AB667CA456")]
    [TypeIdentifier]
    public interface INetFwProfile
    {
        [DispId(8)]
        INetFwOpenPorts GloballyOpenPorts
        {
            [DispId(8)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [ComImport]
    [Guid("D46D2478-9AC9-4008-9DC7-5563CE5536CC")]
    [TypeIdentifier]
    public interface INetFwPolicy
    {
        [DispId(1)]
        INetFwProfile CurrentProfile
        {
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [ComImport]
    [Guid("E0483BA0-47FF-4D9C-A6D6-7741D0B195F7")]
    [TypeIdentifier]
    public interface INetFwOpenPort
    {
        /// <summary>
        /// Each DispId must equal the dispatch id that the COM interface uses for that member, and
        /// the getter and setter repeat the same id.
        /// </summary>
        [DispId(1)]
        string Name
        {
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;

            [DispId(1)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In]
            set;
        }

        [DispId(3)]
        NET_FW_IP_PROTOCOL_ Protocol
        {
            [DispId(3)]
            get;
            [DispId(3)]
            [param: In]
            set;
        }

        [DispId(4)]
        int Port
        {
            [DispId(4)]
            get;
            [DispId(4)]
            [param: In]
            set;
        }

        [DispId(5)]
        NET_FW_SCOPE_ Scope
        {

            [DispId(5)]
            get;
            [DispId(5)]
            [param: In]
            set;
        }


        [DispId(7)]
        bool Enabled
        {
            [DispId(7)]
            get;
            [DispId(7)]
            [param: In]
            set;
        }
    }

    [ComImport]
    [Guid("C0E9D7FA-E07E-430A-B19A-090CE82D92E2")]
    [TypeIdentifier]
    public interface INetFwOpenPorts : IEnumerable
    {
        [DispId(2)]
        void Add([MarshalAs(UnmanagedType.Interface), In] INetFwOpenPort Port);

        [DispId(3)]
        void Remove([In] int portNumber, [In] NET_FW_IP_PROTOCOL_ ipProtocol);

        /// <summary>
        /// DispId -4 is the standard COM enumerator id. The custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator, which lets foreach walk the open ports.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
