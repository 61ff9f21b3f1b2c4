using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using DallaRa;
using Xunit;

namespace DallaRa.Tests
{
    public class OnlineDBServiceTests
    {
        [Fact]
        public async Task ConnectionStatusIsTrueOnlyWhileTheConfiguredAddressAnswers()
        {
            // App.config points OnlineDBStatusAddress at 127.0.0.1:18734.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 18734);
            listener.Start();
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
            await answer;
            listener.Stop();

            Assert.False(OnlineDBService.GetConnectionStatus());
        }

        [Fact]
        public void UserTableIsNamedAfterTheFileAndTheSoftwareSerialNumber()
        {
            string serialNo = OnlineDBService.GetSoftwareSerialNo(new[] { 12, 345, 6, 7890 });
            Assert.Equal("Kundli.db-12-345-6-7890", OnlineDBService.CreateTableName("Kundli.db", serialNo));
        }
    }
}
