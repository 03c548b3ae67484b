using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace UmpService
{
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[ServiceContract(ConfigurationName = "IUmpService")]
	public interface IUmpService
	{
		string RecentReports { get; set; }
		string RoleList { get; set; }
		string UserDetails { get; set; }

		[OperationContract(Action = "http://tempuri.org/IUmpService/CheckReportAuthorization", ReplyAction = "http://tempuri.org/IUmpService/CheckReportAuthorizationResponse")]
		bool CheckReportAuthorization(int reportId, int userId);

		[OperationContract(Action = "http://tempuri.org/IUmpService/CheckTable", ReplyAction = "http://tempuri.org/IUmpService/CheckTableResponse")]
		bool CheckTable(string databaseName, string tableName);

		[OperationContract(Action = "http://tempuri.org/IUmpService/DeleteOneReport", ReplyAction = "http://tempuri.org/IUmpService/DeleteOneReportResponse")]
		void DeleteOneReport(int reportId);

		[OperationContract(Action = "http://tempuri.org/IUmpService/DeleteRoleInDB", ReplyAction = "http://tempuri.org/IUmpService/DeleteRoleInDBResponse")]
		void DeleteRoleInDB(string updatedRole);

		[OperationContract(Action = "http://tempuri.org/IUmpService/DeleteRowInDB", ReplyAction = "http://tempuri.org/IUmpService/DeleteRowInDBResponse")]
		void DeleteRowInDB(string selectedRow);

		[OperationContract(Action = "http://tempuri.org/IUmpService/DropTable", ReplyAction = "http://tempuri.org/IUmpService/DropTableResponse")]
		bool DropTable(string databaseName, string tableName);

		[OperationContract(Action = "http://tempuri.org/IUmpService/editRole", ReplyAction = "http://tempuri.org/IUmpService/editRoleResponse")]
		void EditRole(string newRole);

		[OperationContract(Action = "http://tempuri.org/IUmpService/editRow", ReplyAction = "http://tempuri.org/IUmpService/editRowResponse")]
		void EditRow(string newRow);

		[OperationContract(Action = "http://tempuri.org/IUmpService/ForgotPassword", ReplyAction = "http://tempuri.org/IUmpService/ForgotPasswordResponse")]
		string ForgotPassword(string userName);

		[OperationContract(Action = "http://tempuri.org/IUmpService/GetInfo", ReplyAction = "http://tempuri.org/IUmpService/GetInfoResponse")]
		void GetInfo(string jsonOfLog);

		[OperationContract(Action = "http://tempuri.org/IUmpService/GetLastPublishedReport", ReplyAction = "http://tempuri.org/IUmpService/GetLastPublishedReportResponse")]
		int GetLastPublishedReport(string userId);

		[OperationContract(Action = "http://tempuri.org/IUmpService/GetRecentUserReports", ReplyAction = "http://tempuri.org/IUmpService/GetRecentUserReportsResponse")]
		string GetRecentUserReports(string userId);
		[OperationContract(Action = "http://tempuri.org/IUmpService/GetReport", ReplyAction = "http://tempuri.org/IUmpService/GetReportResponse")]
		string GetReport(string adminId);

		[OperationContract(Action = "http://tempuri.org/IUmpService/GetUserList", ReplyAction = "http://tempuri.org/IUmpService/GetUserListResponse")]
		DashboardUmpService.Model.User[] GetUserList();

		[OperationContract(Action = "http://tempuri.org/IUmpService/getUserName", ReplyAction = "http://tempuri.org/IUmpService/getUserNameResponse")]
		string GetUserName(string userName);

		[OperationContract(Action = "http://tempuri.org/IUmpService/Login", ReplyAction = "http://tempuri.org/IUmpService/LoginResponse")]
		bool LogOn(string userName, string password);

		[OperationContract(Action = "http://tempuri.org/IUmpService/LogRecentView", ReplyAction = "http://tempuri.org/IUmpService/LogRecentViewResponse")]
		void LogRecentView(int reportId, int userId);

		[OperationContract(Action = "http://tempuri.org/IUmpService/MappingTableInformation", ReplyAction = "http://tempuri.org/IUmpService/MappingTableInformationResponse")]
		string MappingTableInformation(int userId);

		[OperationContract(Action = "http://tempuri.org/IUmpService/MapUserInformations", ReplyAction = "http://tempuri.org/IUmpService/MapUserInformationsResponse")]
		int MapUserInformation(string userName);

		[OperationContract(Action = "http://tempuri.org/IUmpService/RemoveUserReport", ReplyAction = "http://tempuri.org/IUmpService/RemoveUserReportResponse")]
		void RemoveUserReport(string selectedReport);

		[OperationContract(Action = "http://tempuri.org/IUmpService/Reportid", ReplyAction = "http://tempuri.org/IUmpService/ReportidResponse")]
		int ReportId();

		[OperationContract(Action = "http://tempuri.org/IUmpService/ReportList", ReplyAction = "http://tempuri.org/IUmpService/ReportListResponse")]
		string ReportList();

		[OperationContract(Action = "http://tempuri.org/IUmpService/Retrieve", ReplyAction = "http://tempuri.org/IUmpService/RetrieveResponse")]
		string Retrieve(string userName);

		[OperationContract(Action = "http://tempuri.org/IUmpService/Role", ReplyAction = "http://tempuri.org/IUmpService/RoleResponse")]
		string Role(string userName);

		[OperationContract(Action = "http://tempuri.org/IUmpService/Share", ReplyAction = "http://tempuri.org/IUmpService/ShareResponse")]
		void Share(int userId, int reportId, int assignedId);

		[OperationContract(Action = "http://tempuri.org/IUmpService/UpdateMappedTable", ReplyAction = "http://tempuri.org/IUmpService/UpdateMappedTableResponse")]
		void UpdateMappedTable(string reportName, DateTime dateValue, int userId);

		[OperationContract(Action = "http://tempuri.org/IUmpService/UpdateRoleInDB", ReplyAction = "http://tempuri.org/IUmpService/UpdateRoleInDBResponse")]
		void UpdateRoleInDB(string updatedRole);

		[OperationContract(Action = "http://tempuri.org/IUmpService/UpdateRowInDB", ReplyAction = "http://tempuri.org/IUmpService/UpdateRowInDBResponse")]
		void UpdateRowInDB(string updatedRow);

		[OperationContract(Action = "http://tempuri.org/IUmpService/UserInformations", ReplyAction = "http://tempuri.org/IUmpService/UserInformationsResponse")]
		int UserInformation(string userName);

		[OperationContract(Action = "http://tempuri.org/IUmpService/UserReports", ReplyAction = "http://tempuri.org/IUmpService/UserReportsResponse")]
		string UserReports();
	}
}
