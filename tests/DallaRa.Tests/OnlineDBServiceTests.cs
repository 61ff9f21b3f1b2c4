/*
 * Tests OnlineDBService's static members against a SQL Server database: making per-user tables,
 * registering them in UserTableMaster, writing rows one by one or in a transaction, reading
 * scalars and tables, reporting failures, checking that the server answers, and naming tables. The
 * service keeps its connection in the static sqlConnection, so the database tests share it and
 * open it with GetConnection(Server) before other calls.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using DallaRa;
using Xunit;

namespace DallaRa.Tests
{
    // The SQL Server calls go to the stand-in stubs/SqlServer.cs (App.config's OnlineDBConnectionString): stubs/start
    // must be running. Its database lives while it runs, so each test first clears what an earlier run left.
    public class OnlineDBServiceTests
    {
        /// <summary>
        /// The server key passed to every call that reaches the database.
        /// </summary>
        const string Server = "SqlServer";

        [Fact]
        public void UserTableIsMadeOnTheServerFilledAndReadBack()
        {
            OnlineDBService.GetConnection(Server);
            // By the naming test below, this resolves to "Accounts.db-1-2-3-4".
            string table = OnlineDBService.CreateTableName("Accounts.db", OnlineDBService.GetSoftwareSerialNo(new[] { 1, 2, 3, 4 }));
            OnlineDBService.GetExecuteNonQuery("drop table if exists [" + table + "]", Server);
            // Removing the UserTableMaster row as well as the table lets both existence checks
            // start from false.
            OnlineDBService.GetExecuteNonQuery("delete from UserTableMaster where TableName = @TableName", new[] { "@TableName" }, new object[] { table }, Server);

            // GetServerQuerry turns a SQLite-style create statement into a SQL Server column list:
            // NUMERIC becomes numeric, TEXT becomes nvarchar(4000).
            string columns = OnlineDBService.GetServerQuerry("Create Table if not exists [Accounts]([SrNo] NUMERIC,[Name1] TEXT)");
            Assert.Equal("[SrNo] numeric, [Name1] nvarchar(4000)", columns);
            OnlineDBService.CreateTable(table, columns);
            // Given the serial "1-2-3-4" and the file name, this registers the same table name in
            // UserTableMaster, as the records check below shows.
            OnlineDBService.CreatTableDetails("1-2-3-4", "Accounts.db");
            string insert = "insert into [" + table + "] ([SrNo], [Name1]) values (@SrNo, @Name1)";
            string[] names = { "@SrNo", "@Name1" };
            // Row 1 goes in through the transaction path and row 2 through the single
            // parameterized statement, so the read-back covers both.
            OnlineDBService.GetExecuteTransaction(new List<OnlineTransation> { new OnlineTransation { Querry = insert, Para = names, Values = new object[] { 1, "Ram" } } }, Server);
            OnlineDBService.GetExecuteNonQuery(insert, names, new object[] { 2, "Shyam" }, Server);
            DataTable rows = OnlineDBService.GetDataTable("select [SrNo], [Name1] from [" + table + "] order by [SrNo]", Server);
            Assert.Equal(new[] { "1 Ram", "2 Shyam" }, rows.Rows.Cast<DataRow>().Select(row => row[0] + " " + row[1]));

            Assert.True(OnlineDBService.IsTableExistInSchema(table));
            Assert.True(OnlineDBService.IsTableExistInRecords(table));
            Assert.False(OnlineDBService.IsTableExistInSchema("Other.db-1-2-3-4"));
            Assert.False(OnlineDBService.IsTableExistInRecords("Other.db-1-2-3-4"));

            // The known old ModifyDate makes the change by UpdateTableDetails visible.
            OnlineDBService.GetExecuteNonQuery("update UserTableMaster set ModifyDate = @ModifyDate where TableName = @TableName",
                new[] { "@ModifyDate", "@TableName" }, new object[] { "1/1/2000 0:0:0", table }, Server);
            OnlineDBService.UpdateTableDetails("1-2-3-4", "Accounts.db");
            DataTable records = OnlineDBService.GetDataTable("select TableName, ModifyDate from UserTableMaster", Server);
            Assert.NotEqual("1/1/2000 0:0:0", records.Rows.Cast<DataRow>().Single(row => (string)row["TableName"] == table)["ModifyDate"]);
            OnlineDBService.CloseConnection(Server);
        }

        [Fact]
        public void FailedReadsAndWritesAreReportedAndAFailedTransactionLeavesNoneOfItsRows()
        {
            OnlineDBService.GetConnection(Server);
            OnlineDBService.GetExecuteNonQuery("drop table if exists [RolledBack]", Server);
            OnlineDBService.CreateTable("RolledBack", "[SrNo] numeric");
            OnlineDBService.CloseConnection(Server);
            OnlineDBService.sqlConnection = null;   // as before the first connection: the transaction opens one
            // The second statement names a missing table, so the whole transaction throws.
            Assert.ThrowsAny<SqlException>(() => OnlineDBService.GetExecuteTransaction(new List<OnlineTransation>
            {
                new OnlineTransation { Querry = "insert into [RolledBack] ([SrNo]) values (@SrNo)", Para = new[] { "@SrNo" }, Values = new object[] { 1 } },
                new OnlineTransation { Querry = "insert into [NoSuchTable] ([SrNo]) values (2)" }
            }, Server));
            // A count of 0 shows that the first insert, which succeeded on its own, was rolled
            // back with the failure.
            Assert.Equal("0", OnlineDBService.GetExecuteScalar("select count(*) from [RolledBack]", Server)?.ToString());
            Assert.ThrowsAny<SqlException>(() => OnlineDBService.GetExecuteNonQuery("insert into [NoSuchTable] ([SrNo]) values (2)", Server));
            Assert.ThrowsAny<SqlException>(() => OnlineDBService.GetExecuteNonQuery("insert into [NoSuchTable] ([SrNo]) values (@SrNo)", new[] { "@SrNo" }, new object[] { 2 }, Server));
            Assert.ThrowsAny<SqlException>(() => OnlineDBService.GetExecuteScalar("select count(*) from [NoSuchTable]", Server));
            Assert.ThrowsAny<SqlException>(() => OnlineDBService.GetDataTable("select * from [NoSuchTable]", Server));
        }

        [Fact]
        public void ScalarOfAnEmptyResultIsNull()
        {
            OnlineDBService.GetConnection(Server);
            // No row at all gives null, not DBNull.
            Assert.Null(OnlineDBService.GetExecuteScalar("select SSNo from UserTableMaster where 1 = 0", Server));
        }

        [Fact]
        public async Task ConnectionStatusIsTrueOnlyWhileTheConfiguredAddressAnswers()
        {
            // App.config points OnlineDBStatusAddress at 127.0.0.1:18734.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 18734);
            listener.Start();
            // Answers a single HTTP request with an empty 200 reply; the request is read first so
            // the client gets its response after sending.
            Task answer = listener.AcceptTcpClientAsync().ContinueWith(t =>
            {
                using (TcpClient client = t.Result)
                {
                    NetworkStream stream = client.GetStream();
                    stream.Read(new byte[4096], 0, 4096);
                    byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: 0\r\n\r\n");
                    stream.Write(reply, 0, reply.Length);
                }
            });
            Assert.True(OnlineDBService.GetConnectionStatus());
            // Waiting for the reply task before stopping keeps the listener open until the
            // exchange is over.
            await answer;
            listener.Stop();

            // With the listener stopped, nothing answers at the address, so the status is false.
            Assert.False(OnlineDBService.GetConnectionStatus());
        }

        [Fact]
        public void UserTableIsNamedAfterTheFileAndTheSoftwareSerialNumber()
        {
            // The four numbers are joined with hyphens and follow the file name after a hyphen.
            string serialNo = OnlineDBService.GetSoftwareSerialNo(new[] { 12, 345, 6, 7890 });
            Assert.Equal("Kundli.db-12-345-6-7890", OnlineDBService.CreateTableName("Kundli.db", serialNo));
        }
    }
}
