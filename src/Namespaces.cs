// Namespaces that files import with a using directive and from which no type is taken.
namespace Framework.Definitions.ExceptionHandling { }
namespace Framework.Definitions.DataContract { }
namespace Framework.Definitions.DataManager { }
namespace Framework.Definitions.General { }
namespace Framework.Definitions.Generic { }
namespace Common.Message.LoginManagement { }
namespace Common.Message.UserManagement { }
namespace Common.Message.IntegrationMessages.ResponseCodes { }
namespace Common.Message.ReportingMessages { }
namespace Common.Message.PC.RefundManagement { }
namespace Common.Message.IntegrationMessages.MPayment.ISOQR { }
namespace Common.Enum { }
namespace Common.DbPropertyLayer.SystemSettings { }
