// Stand-in MongoDB server: listens on loopback and speaks the wire protocol (OP_QUERY handshake, OP_MSG) to the driver.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;

namespace MongoServer
{
    /// <summary>
    /// Answers as the primary of a one-member replica set and keeps every database in memory.
    /// </summary>
    public partial class Server : IDisposable
    {
        public const string ReplicaSetName = "rs0";
        private const int OpReply = 1, OpQuery = 2004, OpMsg = 2013;
        private readonly List<TcpClient> _clients = new List<TcpClient>();
        private TcpListener _listener;
        private Timer _ttl;
        private int _nextRequest, _nextConnection;

        /// <summary>The port bound by Start (a free one when Start was given 0).</summary>
        public int Port { get; private set; }

        public int Start(int port = 27017)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            _ttl = new Timer(_ => ExpireTtl(), null, 60000, 60000);
            _ = Accept(_listener);
            return Port;
        }

        public void Stop()
        {
            _listener?.Stop();
            _ttl?.Dispose();
            lock (_clients)
            {
                foreach (var c in _clients) c.Close();
                _clients.Clear();
            }
        }

        public void Dispose() => Stop();

        private async Task Accept(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                client.NoDelay = true;
                lock (_clients) _clients.Add(client);
                _ = Serve(client, Interlocked.Increment(ref _nextConnection));
            }
        }

        private async Task Serve(TcpClient client, int connection)
        {
            try
            {
                using (client)
                {
                    var stream = client.GetStream();
                    var head = new byte[16];
                    while (true)
                    {
                        await stream.ReadExactlyAsync(head, 0, 16);
                        // The length is taken from the header and is not checked against
                        // maxMessageSizeBytes, unlike mongod, which rejects larger messages.
                        var body = new byte[BitConverter.ToInt32(head, 0) - 16];
                        await stream.ReadExactlyAsync(body, 0, body.Length);
                        int request = BitConverter.ToInt32(head, 4), opCode = BitConverter.ToInt32(head, 12);
                        byte[] reply;
                        if (opCode == OpQuery) reply = OnQuery(request, body, connection);
                        else if (opCode == OpMsg) reply = OnMessage(request, body, connection);
                        else break;
                        if (reply != null) await stream.WriteAsync(reply);
                    }
                }
            }
            catch (Exception) { }
            finally { lock (_clients) _clients.Remove(client); }
        }

        // OP_QUERY on "<db>.$cmd": flags, collection name, skip, return count, then the command.
        private byte[] OnQuery(int request, byte[] body, int connection)
        {
            int pos = 4;
            var ns = CString(body, ref pos);
            pos += 8;
            var cmd = ReadDocument(body, ref pos);
            if (cmd.Contains("$query")) cmd = cmd["$query"].AsBsonDocument;
            var reply = Run(ns.Substring(0, ns.IndexOf('.')), cmd, connection);
            // OP_REPLY: response flags, cursor id, starting from, number returned (1).
            var prefix = new byte[20];
            prefix[16] = 1;
            return Frame(request, OpReply, prefix, reply.ToBson());
        }

        // OP_MSG: flag bits, then a kind 0 body and kind 1 document sequences, which join the body as arrays.
        private byte[] OnMessage(int request, byte[] body, int connection)
        {
            uint flags = BitConverter.ToUInt32(body, 0);
            // With bit 0 (checksumPresent) set, the trailing four-byte CRC-32C is kept out of the
            // sections but never checked, unlike mongod, which verifies it.
            int pos = 4, end = body.Length - ((flags & 1) != 0 ? 4 : 0);
            BsonDocument cmd = null;
            var sequences = new List<BsonElement>();
            while (pos < end)
            {
                if (body[pos++] == 0)
                {
                    cmd = ReadDocument(body, ref pos);
                    continue;
                }
                int sectionEnd = pos + BitConverter.ToInt32(body, pos);
                pos += 4;
                var name = CString(body, ref pos);
                var docs = new BsonArray();
                while (pos < sectionEnd) docs.Add(ReadDocument(body, ref pos));
                sequences.Add(new BsonElement(name, docs));
            }
            foreach (var s in sequences) cmd[s.Name] = s.Value;
            var reply = Run(cmd.GetValue("$db", "admin").AsString, cmd, connection);
            // moreToCome: the client waits for no answer.
            if ((flags & 2) != 0) return null;
            return Frame(request, OpMsg, new byte[5], reply.ToBson());
        }

        private byte[] Frame(int responseTo, int opCode, byte[] prefix, byte[] doc)
        {
            var buffer = new byte[16 + prefix.Length + doc.Length];
            BitConverter.GetBytes(buffer.Length).CopyTo(buffer, 0);
            BitConverter.GetBytes(Interlocked.Increment(ref _nextRequest)).CopyTo(buffer, 4);
            BitConverter.GetBytes(responseTo).CopyTo(buffer, 8);
            BitConverter.GetBytes(opCode).CopyTo(buffer, 12);
            prefix.CopyTo(buffer, 16);
            doc.CopyTo(buffer, 16 + prefix.Length);
            return buffer;
        }

        private static string CString(byte[] buffer, ref int pos)
        {
            int zero = Array.IndexOf(buffer, (byte)0, pos);
            var s = Encoding.UTF8.GetString(buffer, pos, zero - pos);
            pos = zero + 1;
            return s;
        }

        private static BsonDocument ReadDocument(byte[] buffer, ref int pos)
        {
            int length = BitConverter.ToInt32(buffer, pos);
            using var stream = new MemoryStream(buffer, pos, length);
            pos += length;
            return BsonSerializer.Deserialize<BsonDocument>(stream);
        }

        private BsonDocument Hello(bool legacy, int connection)
        {
            var me = "127.0.0.1:" + Port;
            // The topology is fixed: one primary with a constant setVersion and electionId, unlike
            // a real replica set, where these change with reconfiguration and elections.
            return new BsonDocument
            {
                { "helloOk", true },
                { legacy ? "ismaster" : "isWritablePrimary", true },
                { "secondary", false },
                { "setName", ReplicaSetName },
                { "setVersion", 1 },
                { "electionId", new ObjectId("7fffffff0000000000000001") },
                { "hosts", new BsonArray { me } },
                { "primary", me },
                { "me", me },
                { "maxBsonObjectSize", 16 * 1024 * 1024 },
                { "maxMessageSizeBytes", 48000000 },
                { "maxWriteBatchSize", 100000 },
                { "localTime", DateTime.UtcNow },
                { "logicalSessionTimeoutMinutes", 30 },
                { "connectionId", connection },
                { "minWireVersion", 0 },
                { "maxWireVersion", 17 },
                { "readOnly", false }
            };
        }
    }
}
