/*
 * Contracts for platform services (showing or opening documents, getting or checking a SQLite
 * connection by file name, closing the app) plus a message-category enum.
 */
namespace MivaRio
{
    public interface IDocumentViewer {

        void ShowDocumentFile(string filepaht, string mimeType);

        void OpenFile(string filePath);
    }
    public enum MsgType
    {
        Module,
        General,
        Error
    }
    public interface iSQLite
    {
        SQLite.SQLiteConnection GetConnection(string sqliteFilename);
        bool CheckConnection(string sqliteFilename);
    }
    public interface iShare
	{
		void CloseApp();
	}
}
