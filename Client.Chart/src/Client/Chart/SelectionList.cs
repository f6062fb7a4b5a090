/*
 * Turns a resource stream into a byte array. It skips three header bytes and reads a flags byte
 * stored inverted. It then DES-decrypts and/or deflate-decompresses the rest, or returns the rest
 * unchanged. Both transforms write into shared static MemoryStreams, so ResolveAddin takes a lock
 * around the work. SearchStream uses that locked path and retries without the lock if
 * HostProtectionException is thrown.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;


namespace Client.Chart
{
    internal sealed class SelectionList
    {
        static readonly object SyncRoot = new object();
        static readonly System.IO.MemoryStream decryptBuffer = new System.IO.MemoryStream(0);
        static readonly System.IO.MemoryStream inflateBuffer = new System.IO.MemoryStream(0);


        /// <summary>
        /// Gets the public key token.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <returns></returns>
        static byte[] GetPublicKeyToken(Assembly assembly)
        {
            // Finds "PublicKeyToken=" in the assembly's full name, in exact case or lowercase, and
            // skips its 15 characters. A value starting with n (null) gives null. Otherwise 16 hex
            // digits are parsed into a long.
            try
            {
                string fxrm = assembly.FullName;

                int startIx = fxrm.IndexOf("PublicKeyToken=");
                if (startIx < 0)
                {
                    startIx = fxrm.IndexOf("publickeytoken=");
                }

                if (startIx < 0)
                {
                    return null; //为空则没有签名
                }
                else
                {
                    startIx += 15;

                    if (fxrm[startIx] == 'n' || fxrm[startIx] == 'N')
                    {
                        return null;
                    }

                    string mime = fxrm.Substring(startIx, 16);
                    long value = Int64.Parse(mime, NumberStyles.HexNumber);
                    byte[] keyToken = BitConverter.GetBytes(value);
                    // BitConverter yields least-significant byte first on little-endian machines.
                    // Reversing restores written order, so "0102030405060708" becomes bytes 01
                    // through 08.
                    Array.Reverse(keyToken);
                    return keyToken;
                }
            }
            catch
            {
            }

            return null;
        }

        internal static byte[] ResolveAddin(Stream stream)
        {
            // The lock is needed because PublishProject reuses the static decryptBuffer and
            // inflateBuffer across calls.
            lock (SyncRoot)
            {
                byte[] data = PublishProject(97L, stream);

                return data;
            }
        }

        internal static byte[] SearchStream(long key, Stream stream)
        {
            try
            {
                return ResolveAddin(stream);
            }
            catch (System.Security.HostProtectionException)
            {
                return PublishProject(97L, stream);
            }
        }

        internal static byte[] PublishProject(long key, Stream stream)
        {
            Stream czStream = stream;
            System.IO.MemoryStream bestMs = null;
            int argCount;
            // Runs three times, discarding the header bytes before the flags byte.
            for(argCount=1;argCount < 4;argCount++)
            {
                stream.ReadByte();
            }
            ushort flags=(ushort)stream.ReadByte();
            // The flags byte is stored inverted. A stored 0xF5 inverts to a value with bits 0x02
            // and 0x08 set, which means both decryption and decompression. A ReadByte of -1 at end
            // of stream inverts to 0, so neither step runs.
            flags= (ushort)~flags;

            if ((flags & 0x0002) != 0)   // encrypted
            {
                DESCryptoServiceProvider alg = new DESCryptoServiceProvider();

                // The stream holds the 8-byte IV followed by the 8-byte key, matching DES sizes.
                byte[] iv = new byte[8];
                int readb1 = stream.Read(iv, 0, 8);
                alg.IV = iv;

                byte[] rgbKey = new byte[8];
                int readb2 = stream.Read(rgbKey, 0, 8);
                bool allNil = true;
                foreach(byte b in rgbKey)
                {
                    if (b != 0)
                    {
                        allNil=false;
                        break;
                    }
                }
                // When the stored key bytes are all zero, the assembly's public key token is used
                // as the key.
                if (allNil)
                {
                    rgbKey = GetPublicKeyToken(Assembly.GetExecutingAssembly());
                }
                alg.Key = rgbKey;
                    
                decryptBuffer.Position = 0;

                ICryptoTransform decryptor = alg.CreateDecryptor();


                int bsize = decryptor.InputBlockSize;
                int left = decryptor.OutputBlockSize;

                byte[] buffer = new byte[left];
                byte[] buff2 = new byte[bsize];

                // Whole blocks go through TransformBlock while more than one block remains,
                // leaving the final block for TransformFinalBlock. With 8-byte blocks and 24 bytes
                // left, the loop runs twice and the last 8 bytes are finalised.
                long pos = stream.Position;
                while(pos + bsize < stream.Length)
                {
                    int i=stream.Read(buff2,0,bsize);
                    int j=decryptor.TransformBlock(buff2,0,bsize,buffer,0);
                    decryptBuffer.Write(buffer,0,j);
                    pos+=bsize;
                }
                {
                    int i=stream.Read(buff2,0,(int)(stream.Length -pos));
                    byte[] last= decryptor.TransformFinalBlock(buff2,0,(int)(stream.Length -pos));
                    decryptBuffer.Write(last,0,last.Length);

                    // The decrypted buffer becomes the input for the decompression step and the
                    // candidate result.
                    czStream = decryptBuffer;
                    czStream.Position = 0;
                    bestMs=decryptBuffer;
                }
            }
            {
                // This check applies to either the raw stream or the decrypted buffer, whichever
                // czStream now refers to.
                if ((flags & 8) != 0) // compressed
                {
                    inflateBuffer.Position = 0;

                    // Decompressed output accumulates in inflateBuffer in chunks of up to 1000
                    // bytes.
                    var gzip= new DeflateStream(czStream,CompressionMode.Decompress);
                    int nRead;
                    int readBufL = 1000;
                    byte[] buff= new byte[readBufL];
                    do
                    {
                        nRead=gzip.Read(buff,0,readBufL);
                        if (nRead > 0)
                            inflateBuffer.Write(buff,0,nRead);
                    }
                    while(nRead>= readBufL);

                    bestMs=inflateBuffer;
                }

                // Returns a copy of the last buffer written, decompressed when compression applied
                // and otherwise decrypted.
                if (bestMs != null) return bestMs.ToArray();

                // With neither flag set, the remaining bytes after the header are returned as
                // read.
                byte[] cache= new byte[stream.Length-stream.Position];
                stream.Read(cache,0,cache.Length);
                return cache;
            }
        }
    }
}
