using System;

/// <summary>
/// Receive buffer of a connection. The socket thread appends what it reads (AppendData); the main
/// thread peeks a message head (GetData), and once the whole frame is in, pops the head and the
/// body (PopData, PopDataArray), then compacts what is left (Regroup). Every member locks, so the
/// two threads can use it at once.
/// </summary>
public class ToolKitNWRecvBuffer
{
    private readonly object mb_vLock = new object();
    private byte[] mb_abyBuffer = new byte[0];
    // Valid data lies in [mb_iReadPos, mb_iWritePos).
    private int mb_iReadPos = 0;
    private int mb_iWritePos = 0;

    public void Init(int iCapacity)
    {
        lock (mb_vLock)
        {
            mb_abyBuffer = new byte[Math.Max(iCapacity, 1)];
            mb_iReadPos = 0;
            mb_iWritePos = 0;
        }
    }

    /// <summary>
    /// Appends the first iLength bytes of abySrc. When the free space at the end is too small the
    /// data is moved to the front, and when that is not enough either the buffer grows, so nothing
    /// received is lost.
    /// </summary>
    public void AppendData(ref byte[] abySrc, int iLength)
    {
        if (null == abySrc || iLength <= 0)
        {
            return;
        }
        iLength = Math.Min(iLength, abySrc.Length);

        lock (mb_vLock)
        {
            if (mb_abyBuffer.Length - mb_iWritePos < iLength)
            {
                _regroup();
                int iNeed = mb_iWritePos + iLength;
                if (mb_abyBuffer.Length < iNeed)
                {
                    int iNewSize = Math.Max(mb_abyBuffer.Length, 1);
                    while (iNewSize < iNeed)
                    {
                        iNewSize *= 2;
                    }
                    byte[] abyNew = new byte[iNewSize];
                    Buffer.BlockCopy(mb_abyBuffer, 0, abyNew, 0, mb_iWritePos);
                    mb_abyBuffer = abyNew;
                }
            }

            Buffer.BlockCopy(abySrc, 0, mb_abyBuffer, mb_iWritePos, iLength);
            mb_iWritePos += iLength;
        }
    }

    /// <summary>
    /// Number of received bytes not popped yet.
    /// </summary>
    public int GetBuffValidSize()
    {
        lock (mb_vLock)
        {
            return mb_iWritePos - mb_iReadPos;
        }
    }

    /// <summary>
    /// Copies up to iLength bytes from the front into abyDst without removing them; returns how
    /// many were copied (fewer when fewer are held or abyDst is shorter).
    /// </summary>
    public int GetData(ref byte[] abyDst, int iLength)
    {
        if (null == abyDst || iLength <= 0)
        {
            return 0;
        }

        lock (mb_vLock)
        {
            int iCount = Math.Min(Math.Min(iLength, abyDst.Length), mb_iWritePos - mb_iReadPos);
            Buffer.BlockCopy(mb_abyBuffer, mb_iReadPos, abyDst, 0, iCount);
            return iCount;
        }
    }

    /// <summary>
    /// Removes iLength bytes from the front; false, removing nothing, when fewer are held.
    /// </summary>
    public bool PopData(int iLength)
    {
        if (iLength < 0)
        {
            return false;
        }

        lock (mb_vLock)
        {
            if (mb_iWritePos - mb_iReadPos < iLength)
            {
                return false;
            }
            mb_iReadPos += iLength;
            if (mb_iReadPos == mb_iWritePos)
            {
                mb_iReadPos = 0;
                mb_iWritePos = 0;
            }
            return true;
        }
    }

    /// <summary>
    /// Copies iLength bytes from the front into abyDst and removes them; false, removing nothing,
    /// when fewer are held or abyDst is too short.
    /// </summary>
    public bool PopDataArray(ref byte[] abyDst, int iLength)
    {
        if (null == abyDst || iLength < 0 || abyDst.Length < iLength)
        {
            return false;
        }

        lock (mb_vLock)
        {
            if (mb_iWritePos - mb_iReadPos < iLength)
            {
                return false;
            }
            Buffer.BlockCopy(mb_abyBuffer, mb_iReadPos, abyDst, 0, iLength);
            return PopData(iLength);
        }
    }

    /// <summary>
    /// Moves the bytes not popped yet to the front of the buffer, freeing the space of popped ones.
    /// </summary>
    public void Regroup()
    {
        lock (mb_vLock)
        {
            _regroup();
        }
    }

    private void _regroup()
    {
        if (mb_iReadPos == 0)
        {
            return;
        }
        int iValid = mb_iWritePos - mb_iReadPos;
        if (iValid > 0)
        {
            Buffer.BlockCopy(mb_abyBuffer, mb_iReadPos, mb_abyBuffer, 0, iValid);
        }
        mb_iReadPos = 0;
        mb_iWritePos = iValid;
    }
}
