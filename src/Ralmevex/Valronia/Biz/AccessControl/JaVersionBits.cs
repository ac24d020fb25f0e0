namespace Ralmevex.Valronia.Biz.AccessControl
{
    // Bit positions in the printer's KakinVersion string, counted from the right
    // (see TargetPrinter.IsJaVersionbitEnable). The three enums name bits of the same string.

    /// <summary>Job-account bits.</summary>
    public enum JaBit
    {
        OpkakinNomal = 2,
        OpkakinLogFullNoLog = 3,
        OpkakinLogFullOverWrite = 4,
        LogsOnlyMode = 5,
        EICCommonService = 6,
        JobLogExtension = 7,
        ElectronicBoxDevelop = 8,
        ElectronicBoxUpdateDevelop = 9,
        OpenAPI = 25
    }

    /// <summary>Feature bits.</summary>
    public enum eJaFeatures
    {
        PanelUserAuth = 10,
        CharsetJA = 11,
        NewRemoteAuth = 12,
        CapmExtension = 13,
        ExternalUserAuth = 14,
        EditLockCounter = 16,
        ExternalJobAccount = 17,
        CloudJobAccount = 19,
        VestaJobAccount = 20,
        JobAccountFunctionalExtensionNotApply = 23
    }

    /// <summary>Version bits.</summary>
    public enum JaVersionBit
    {
        BIT_ACCESS_CONTROL = 0,
        BIT_JAVA_JA = 24,
        BIT_JAVA_JAX = 26,
        BIT_BODY_ID_CHECK = 27,
        BIT_NOT_ICCARDSECONDAUTH = 28,
        BIT_VALRONIA = 29
    }

    /// <summary>Connect modes of TargetPrinter.Connect/Disconnect.</summary>
    public enum eConnectMode
    {
        api = 1,
        apiSecure = 2
    }

    /// <summary>Vendor ids returned by PrinterEx.GetVenderId.</summary>
    public enum PrinterVender
    {
        VENDOR_EPSON = 4
    }

    /// <summary>Vendor ids checked by the device password step.</summary>
    public enum VenderIdError
    {
        VID_RISO = 4
    }

    /// <summary>Values returned by SupportAccessControl.</summary>
    public enum PrinterDeviceFunction
    {
        HTTP_BASIC = 1
    }
}
