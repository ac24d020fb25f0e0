/*
 * Translates a notification-action setting between the Biz and GUI forms of InfomationAddModel.
 * Along with the action's name, protocol, receiver, interval, description, status type and
 * printer, the model has one member per alert category, most of them split into a Warning and an
 * Error member. It also holds consumable members such as TonerRemains and ImageDrumLife, each
 * paired with a matching Choose member, and a set of database-size options. ToGuiModel carries
 * business data to the screen and ToBizModel sends the edited form back. The two member lists
 * differ only in Language.
 */
namespace Ralmevex.Valronia.Pre.Common
{
    using Ralmevex.Valronia.Gui.Models;

    /// <summary>
    /// Both methods are extension methods, so the receiver's static type picks the direction. A Biz
    /// model offers ToGuiModel and a GUI model offers ToBizModel.
    /// </summary>
    public static class InfomationAddModelEx
    {
        /// <summary>
        /// Language is not among the copied members. The returned GUI model therefore keeps
        /// whatever its own initialization gives Language, not the Biz model's value. Every other
        /// member is assigned directly, so a reference-typed member ends up shared by both objects
        /// rather than duplicated.
        /// </summary>
        public static InfomationAddModel ToGuiModel(this Ralmevex.Valronia.Biz.Models.InfomationAddModel model)
        {
            // The object initializer first runs the parameterless constructor and then each setter
            // in the listed order. If model is null, reading ActionName throws
            // NullReferenceException, so no result is returned.
            return new InfomationAddModel
                {
                    ActionName = model.ActionName,
                    TypeChange = model.TypeChange,
                    Protocol = model.Protocol,
                    Receiver = model.Receiver,
                    Interval = model.Interval,
                    Description = model.Description,
                    StatusType = model.StatusType,
                    PrinterId = model.PrinterId,
                    CoverOpenWarning = model.CoverOpenWarning,
                    CoverOpenError = model.CoverOpenError,
                    DataWarning = model.DataWarning,
                    DataError = model.DataError,
                    FinisherWarning = model.FinisherWarning,
                    FinisherError = model.FinisherError,
                    FirmwareWarning = model.FirmwareWarning,
                    FirmwareError = model.FirmwareError,
                    HardwareWarning = model.HardwareWarning,
                    HardwareError = model.HardwareError,
                    JobCanceled = model.JobCanceled,
                    JobCanceledError = model.JobCanceledError,
                    MediaWarning = model.MediaWarning,
                    MediaError = model.MediaError,
                    MFPWarning = model.MFPWarning,
                    MFPError = model.MFPError,
                    SecurityWarning = model.SecurityWarning,
                    SecurityError = model.SecurityError,
                    SensorWarning = model.SensorWarning,
                    SensorError = model.SensorError,
                    NetworkWarning = model.NetworkWarning,
                    NetworkError = model.NetworkError,
                    ServiceCall = model.ServiceCall,
                    ServiceCallWarning = model.ServiceCallWarning,
                    StackerError = model.StackerError,
                    StackerWarning = model.StackerWarning,
                    StorageWarning = model.StorageWarning,
                    StorageError = model.StorageError,
                    SuppliesWarning = model.SuppliesWarning,
                    SuppliesError = model.SuppliesError,
                    TonerRemains = model.TonerRemains,
                    ImageDrumLife = model.ImageDrumLife,
                    BeltUnitLife = model.BeltUnitLife,
                    StapleLife = model.StapleLife,
                    DiscardTonerBox = model.DiscardTonerBox,
                    TonerRemainsChoose = model.TonerRemainsChoose,
                    ImageDrumLifeChoose = model.ImageDrumLifeChoose,
                    BeltUnitLifeChoose = model.BeltUnitLifeChoose,
                    StapleLifeChoose = model.StapleLifeChoose,
                    DiscardTonerBoxChoose = model.DiscardTonerBoxChoose,
                    Timeout = model.Timeout,
                    TimeoutWarning = model.TimeoutWarning,
                    Other = model.Other,
                    OtherWarning = model.OtherWarning,
                    DataBaseError = model.DataBaseError,
                    ReportWarning = model.ReportWarning,
                    IcCardWarning = model.IcCardWarning,
                    DataBaseSizeChoose = model.DataBaseSizeChoose,
                    DataBaseSize = model.DataBaseSize,
                    DataBaseSizeChooseEnable = model.DataBaseSizeChooseEnable
                };
        }

        /// <summary>
        /// Unlike ToGuiModel, this direction also carries Language, so the business layer receives
        /// the GUI model's Language together with the action settings.
        /// </summary>
        public static Ralmevex.Valronia.Biz.Models.InfomationAddModel ToBizModel(this InfomationAddModel model)
        {
            // Neither initializer copies members by reflection. A member added to
            // InfomationAddModel must be added here and in ToGuiModel; otherwise it silently keeps
            // its default on the target side.
            return new Ralmevex.Valronia.Biz.Models.InfomationAddModel()
            {
                Language = model.Language,
                ActionName = model.ActionName,
                TypeChange = model.TypeChange,
                Protocol = model.Protocol,
                Receiver = model.Receiver,
                Interval = model.Interval,
                Description = model.Description,
                StatusType = model.StatusType,
                PrinterId = model.PrinterId,
                CoverOpenWarning = model.CoverOpenWarning,
                CoverOpenError = model.CoverOpenError,
                DataWarning = model.DataWarning,
                DataError = model.DataError,
                FinisherWarning = model.FinisherWarning,
                FinisherError = model.FinisherError,
                FirmwareWarning = model.FirmwareWarning,
                FirmwareError = model.FirmwareError,
                HardwareWarning = model.HardwareWarning,
                HardwareError = model.HardwareError,
                JobCanceledError = model.JobCanceledError,
                JobCanceled = model.JobCanceled,
                MediaWarning = model.MediaWarning,
                MediaError = model.MediaError,
                MFPWarning = model.MFPWarning,
                MFPError = model.MFPError,
                SecurityWarning = model.SecurityWarning,
                SecurityError = model.SecurityError,
                SensorWarning = model.SensorWarning,
                SensorError = model.SensorError,
                NetworkWarning = model.NetworkWarning,
                NetworkError = model.NetworkError,
                ServiceCallWarning = model.ServiceCallWarning,
                ServiceCall = model.ServiceCall,
                StackerError = model.StackerError,
                StackerWarning = model.StackerWarning,
                StorageWarning = model.StorageWarning,
                StorageError = model.StorageError,
                SuppliesWarning = model.SuppliesWarning,
                SuppliesError = model.SuppliesError,
                TonerRemains = model.TonerRemains,
                ImageDrumLife = model.ImageDrumLife,
                BeltUnitLife = model.BeltUnitLife,
                StapleLife = model.StapleLife,
                DiscardTonerBox = model.DiscardTonerBox,
                TonerRemainsChoose = model.TonerRemainsChoose,
                ImageDrumLifeChoose = model.ImageDrumLifeChoose,
                BeltUnitLifeChoose = model.BeltUnitLifeChoose,
                StapleLifeChoose = model.StapleLifeChoose,
                DiscardTonerBoxChoose = model.DiscardTonerBoxChoose,
                Timeout = model.Timeout,
                TimeoutWarning = model.TimeoutWarning,
                Other = model.Other,
                OtherWarning = model.OtherWarning,
                DataBaseError = model.DataBaseError,
                ReportWarning = model.ReportWarning,
                IcCardWarning = model.IcCardWarning,
                DataBaseSizeChoose = model.DataBaseSizeChoose,
                DataBaseSize = model.DataBaseSize,
                DataBaseSizeChooseEnable = model.DataBaseSizeChooseEnable
            };
        }
    }
}
