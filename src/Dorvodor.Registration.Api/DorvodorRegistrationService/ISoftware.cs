using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace Dorvodor.Registration.Api.DorvodorRegistrationService
{
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[ServiceContract(ConfigurationName = "DorvodorRegistrationService.ISoftware")]
	internal interface ISoftware
	{
		[OperationContract(Action = "http://tempuri.org/ISoftware/AuthenticateUser", ReplyAction = "http://tempuri.org/ISoftware/AuthenticateUserResponse")]
		SO_UserDetails AuthenticateUser(string Username, string Password);

		[OperationContract(Action = "http://tempuri.org/ISoftware/CrashProductKey", ReplyAction = "http://tempuri.org/ISoftware/CrashProductKeyResponse")]
		int CrashProductKey(ProductKeyService model);

		[OperationContract(Action = "http://tempuri.org/ISoftware/GetProductKeyStatus", ReplyAction = "http://tempuri.org/ISoftware/GetProductKeyStatusResponse")]
		ProductKeyStatus GetProductKeyStatus(ProductKeyService model);

		[OperationContract(Action = "http://tempuri.org/ISoftware/ImportProductKey", ReplyAction = "http://tempuri.org/ISoftware/ImportProductKeyResponse")]
		int ImportProductKey(ProductKeyService model);

		[OperationContract(Action = "http://tempuri.org/ISoftware/ImportProductKeyBlock", ReplyAction = "http://tempuri.org/ISoftware/ImportProductKeyBlockResponse")]
		int ImportProductKeyBlock(ProductKeyService[] model);

		[OperationContract(Action = "http://tempuri.org/ISoftware/RegisterSoftware", ReplyAction = "http://tempuri.org/ISoftware/RegisterSoftwareResponse")]
		int RegisterSoftware(out string ActivationCode, string ProductKey, int SerialNumber, int AppId, string ToolId, string UserDescription, string OrgReference, string Username);

		[OperationContract(Action = "http://tempuri.org/ISoftware/ReleaseProductKey", ReplyAction = "http://tempuri.org/ISoftware/ReleaseProductKeyResponse")]
		int ReleaseProductKey(ProductKeyService model);

		[OperationContract(Action = "http://tempuri.org/ISoftware/RenewProductKey", ReplyAction = "http://tempuri.org/ISoftware/RenewProductKeyResponse")]
		int RenewProductKey(ProductKeyService model);

		[OperationContract(Action = "http://tempuri.org/ISoftware/RenewProductKeyBlock", ReplyAction = "http://tempuri.org/ISoftware/RenewProductKeyBlockResponse")]
		int RenewProductKeyBlock(ProductKeyService[] model);

		[OperationContract(Action = "http://tempuri.org/ISoftware/IsValidRegistration", ReplyAction = "http://tempuri.org/ISoftware/IsValidRegistrationResponse")]
		SO_SoftwareDetails IsValidRegistration(string ProductKey, string ToolId, string ActivationCode, string OrgReference);

		[OperationContract(Action = "http://tempuri.org/ISoftware/RenewActivationCode", ReplyAction = "http://tempuri.org/ISoftware/RenewActivationCodeResponse")]
		int RenewActivationCode(out string NewActivationCode, string ProductKey, string ToolId, string ActivationCode, string OrgReference);

		[OperationContract(Action = "http://tempuri.org/ISoftware/ReleaseSoftware", ReplyAction = "http://tempuri.org/ISoftware/ReleaseSoftwareResponse")]
		int ReleaseSoftware(string ProductKey, string ToolId, string ActivationCode, string OrgReference, string Username);

		[OperationContract(Action = "http://tempuri.org/ISoftware/BridgeSoftware", ReplyAction = "http://tempuri.org/ISoftware/BridgeSoftwareResponse")]
		int BridgeSoftware(out string NewActivationCode, out int SerialNumber, string ProductKey, int AppId, string ToolId, string ActivationCode, string OrgReference, string Username, string[] OldToolIds);

		[OperationContract(Action = "http://tempuri.org/ISoftware/NotifyInstall", ReplyAction = "http://tempuri.org/ISoftware/NotifyInstallResponse")]
		int NotifyInstall(string ProductKey, string ToolId, string ActivationCode, string InstalledVersion);

		[OperationContract(Action = "http://tempuri.org/ISoftware/GetUpdates", ReplyAction = "http://tempuri.org/ISoftware/GetUpdatesResponse")]
		SO_SoftwareUpdate[] GetUpdates(int AppId, string Version, string ZoneCode);

		[OperationContract(Action = "http://tempuri.org/ISoftware/GetServerTime", ReplyAction = "http://tempuri.org/ISoftware/GetServerTimeResponse")]
		DateTime GetServerTime();

		[OperationContract(Action = "http://tempuri.org/ISoftware/IsConnected", ReplyAction = "http://tempuri.org/ISoftware/IsConnectedResponse")]
		bool IsConnected();
	}
}
