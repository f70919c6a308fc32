// Migrations/AddComplianceReportName.cs names this namespace in a using; it holds no types.
namespace Database.Model.Sqlite
{
}
