// A config table: the rows of type T in the bytes of a .protodata file (length-prefixed protobuf messages, Base128 prefix).
using System.Collections.Generic;
using System.IO;

public class ProtoData<T>
{
    private List<T> m_Rows = new List<T>();

    public ProtoData(byte[] bytes)
    {
        using (MemoryStream stream = new MemoryStream(bytes))
        {
            // Empty bytes give zero rows.
            while (stream.Position < stream.Length)
            {
                // Each call consumes one Base128 prefix and its message, keeping file order.
                m_Rows.Add(ProtoBuf.Serializer.DeserializeWithLengthPrefix<T>(stream, ProtoBuf.PrefixStyle.Base128));
            }
        }
    }

    public int Count
    {
        get { return m_Rows.Count; }
    }

    public T this[int index]
    {
        get { return m_Rows[index]; }
    }
}
