// Stand-in for SQL Server: speaks just enough TDS for Mono's SqlClient and hands each statement on to SQLite.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

class SqlServer
{
    static string db;
    static byte[] collation = { 9, 4, 0xD0, 0, 0x34 };

    static void Main(string[] args)
    {
        db = "Data Source=" + args[1];
        if (!File.Exists(args[1]))
            using (var sql = new SqliteConnection(db))
            {
                sql.Open();
                new SqliteCommand(File.ReadAllText(args[2]), sql).ExecuteNonQuery();
            }
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)).Start();
        }
    }

    static void Serve(TcpClient client)
    {
        try
        {
            using (client)
            using (var s = client.GetStream())
            using (var sql = new SqliteConnection(db))
            {
                sql.Open();
                int type;
                byte[] req;
                while ((req = Read(s, out type)) != null)
                {
                    var o = new MemoryStream();
                    var w = new BinaryWriter(o);
                    // The pre-login reply is always the same fixed bytes, whatever the client
                    // sent, whereas SQL Server shapes its answer to the options the client asks
                    // for.
                    if (type == 0x12)
                        w.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 10, 0, 0, 0, 0, 0, 2 });
                    else if (type == 0x10)
                        Login(w);
                    else
                        Run(w, sql, req, type);
                    Send(s, o.ToArray());
                }
            }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e);
        }
    }

    static byte[] Fill(Stream s, int n)
    {
        var b = new byte[n];
        for (int i = 0, r; i < n; i += r)
            if ((r = s.Read(b, i, n - i)) <= 0) return null;
        return b;
    }

    static byte[] Read(Stream s, out int type)
    {
        var m = new MemoryStream();
        byte[] h;
        do
        {
            h = Fill(s, 8);
            type = h == null ? 0 : h[0];
            var body = h == null ? null : Fill(s, (h[2] << 8 | h[3]) - 8);
            if (body == null) return null;
            m.Write(body, 0, body.Length);
        } while ((h[1] & 1) == 0);
        return m.ToArray();
    }

    static void Send(Stream s, byte[] d)
    {
        int i = 0;
        do
        {
            int n = Math.Min(4088, d.Length - i);
            s.Write(new byte[] { 4, (byte)(i + n == d.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, 1, 0 }, 0, 8);
            s.Write(d, i, n);
            i += n;
        } while (i < d.Length);
    }

    static void Text(BinaryWriter w, string t, bool wide)
    {
        if (wide) w.Write((short)t.Length); else w.Write((byte)t.Length);
        w.Write(Encoding.Unicode.GetBytes(t));
    }

    static void Done(BinaryWriter w, short status, long count)
    {
        w.Write((byte)0xFD);
        w.Write(status);
        w.Write((short)0);
        w.Write(count);
    }

    /// <summary>
    /// The login packet is never read, so any user name and password connect. SQL Server checks
    /// them and refuses bad ones.
    /// </summary>
    static void Login(BinaryWriter w)
    {
        w.Write((byte)0xAD);
        w.Write((short)(10 + 2 * "sqlite".Length));
        w.Write(new byte[] { 1, 0x74, 0, 0, 4 });
        Text(w, "sqlite", false);
        w.Write(0);
        w.Write(new byte[] { 0xE3, 8, 0, 7, 5 });
        w.Write(collation);
        w.Write((byte)0);
        Done(w, 0, 0);
    }

    static object Param(BinaryReader r, out string name)
    {
        name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
        r.ReadByte();
        if (r.ReadByte() == 0x26)
        {
            r.ReadByte();
            return r.ReadByte() == 0 ? null : (object)r.ReadInt32();
        }
        r.ReadBytes(7);
        int n = r.ReadUInt16();
        return n == 0xFFFF ? null : Encoding.Unicode.GetString(r.ReadBytes(n));
    }

    static void Run(BinaryWriter w, SqliteConnection sql, byte[] req, int type)
    {
        var r = new BinaryReader(new MemoryStream(req));
        r.ReadBytes(r.ReadInt32() - 4);
        var cmd = sql.CreateCommand();
        string name;
        if (type == 1)
            cmd.CommandText = Encoding.Unicode.GetString(r.ReadBytes(req.Length - (int)r.BaseStream.Position));
        else
        {
            r.ReadBytes(6);
            cmd.CommandText = (string)Param(r, out name);
            Param(r, out name);
            while (r.BaseStream.Position < req.Length)
            {
                var value = Param(r, out name);
                cmd.Parameters.AddWithValue(name, value ?? DBNull.Value);
            }
        }
        try
        {
            using (var d = cmd.ExecuteReader())
            {
                long count = 0;
                if (d.FieldCount > 0)
                {
                    w.Write((byte)0x81);
                    w.Write((short)d.FieldCount);
                    for (int i = 0; i < d.FieldCount; i++)
                    {
                        w.Write(new byte[] { 0, 0, 0, 0, 1, 0, 0xE7, 0x40, 0x1F });
                        w.Write(collation);
                        Text(w, d.GetName(i), false);
                    }
                    for (; d.Read(); count++)
                    {
                        w.Write((byte)0xD1);
                        for (int i = 0; i < d.FieldCount; i++)
                        {
                            // Each non-null value is sent back as Unicode text made by
                            // Convert.ToString, under the same column description for every
                            // column. Numbers therefore reach the client as strings, unlike SQL
                            // Server, which sends each column in its own type.
                            var b = d.IsDBNull(i) ? null : Encoding.Unicode.GetBytes(Convert.ToString(d.GetValue(i)));
                            w.Write((ushort)(b == null ? 0xFFFF : b.Length));
                            if (b != null) w.Write(b);
                        }
                    }
                }
                else
                    count = d.RecordsAffected;
                Done(w, 0x10, count);
            }
        }
        catch (SqliteException e)
        {
            w.Write((byte)0xAA);
            w.Write((short)(14 + 2 * e.Message.Length));
            w.Write(new byte[] { 0x50, 0xC3, 0, 0, 1, 16 });
            Text(w, e.Message, true);
            w.Write(new byte[6]);
            Done(w, 2, 0);
        }
    }
}
