/*
 * Recovers a byte payload from a stream that starts with a small header, optionally decrypting it
 * with DES and then inflating it with Deflate. SearchStream is the entry point. It tries
 * ResolveAddin, which wraps PublishProject in a pair of calls on the shared syncRoot object, and
 * on HostProtectionException it calls PublishProject directly. PublishProject skips three header
 * bytes, reads a flag byte, and routes the data through the shared decryptStream and
 * decompressStream buffers as the flags require. When the stored DES IV is all zeros,
 * GetPublicKeyToken supplies the IV from an assembly's display name.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Security.Principal;
using System.Security.Policy;
using System.Globalization;
using System.Security.Cryptography.X509Certificates;

namespace GarsaVik.DBScriptExecutor
{
    /// <summary>
    /// Decryption of string data.
    /// </summary>
    internal sealed class GroupLoaderFunctionType
    {
        /// <summary>
        /// Object handed to the calls around PublishProject in ResolveAddin, so every caller on
        /// that path goes through the same object.
        /// </summary>
        static readonly object syncRoot;
        static readonly int decryptBufferSize;
        static readonly int decompressBufferSize;
        /// <summary>
        /// Scratch streams reused across calls. PublishProject rewinds them before writing and
        /// returns bytes from whichever one last received output.
        /// </summary>
        static readonly MemoryStream decryptStream;
        static readonly MemoryStream decompressStream;

        static readonly byte seed;

        static GroupLoaderFunctionType()
        {
            GroupLoaderFunctionType.decryptStream = FileProviderFunctionType.versionList;
            GroupLoaderFunctionType.decompressStream = FileProviderFunctionType.versionList;
            // These values act as markers that PublishProject compares against. While they are
            // still in place, buffer capacity is sized from the input length instead of from a
            // fixed size.
            decryptBufferSize = int.MaxValue;
            decompressBufferSize = int.MinValue;
            GroupLoaderFunctionType.decryptStream = ComponentAttributeFunctionType.FreeDatabase(0);
            GroupLoaderFunctionType.decompressStream = ComponentAttributeFunctionType.FreeDatabase(0);
            syncRoot = EmulatorDictionaryFunctionType.FreeDatabase();
        }

        public GroupLoaderFunctionType()
        {
        }

        /// <summary>
        /// Returns an assembly's display name cut at the first comma, so only the simple name
        /// remains. A name with no comma comes back whole.
        /// </summary>
        private static string GetAssemblyName(Assembly assembly)
        {
            string name = ToolbarDictionaryFunctionType.FreeDatabase(assembly);
            int commaIndex = FileSerializerFunctionType.FreeDatabase(name, ',');

            if (commaIndex >= 0)
            {
                name = ControlManagerFunctionType.FreeDatabase(name, 0, commaIndex);
            }

            return name;
        }

        /// <summary>
        /// Finds the PublicKeyToken field in an assembly's display name and returns it as bytes. It
        /// returns the ToolbarFactoryFunctionType.versionList value when the field is absent or
        /// reads null. Any exception while parsing is swallowed and yields null.
        /// </summary>
        private static byte[] GetPublicKeyToken(Assembly assembly)
        {
            try
            {
                String displayName = ToolbarDictionaryFunctionType.FreeDatabase(assembly);
                int index = ActionFunctionType.FreeDatabase(displayName, "PublicKeyToken=");

                if (index < 0)
                {
                    index = ActionFunctionType.FreeDatabase(displayName, "publickeytoken=");
                }

                if (index < 0)
                {
                    return ToolbarFactoryFunctionType.versionList;
                }

                // 15 is the length of "PublicKeyToken=", so index now points at the first
                // character of the value.
                index += 15;

                // A token of null means the assembly has no strong name, so there are no key bytes
                // to return.
                if (ActionFactoryFunctionType.FreeDatabase(displayName, index) == 'n' ||
                    ActionFactoryFunctionType.FreeDatabase(displayName, index) == 'N')
                {
                    // 'null'
                    return ToolbarFactoryFunctionType.versionList;
                }

                // The token is 16 hex digits, which parse into one 64-bit value.
                // BuilderDesignerFunctionType turns that value into the byte array, which is
                // passed to ViewTreeFunctionType before it is returned.
                String publicKeyToken = ControlManagerFunctionType.FreeDatabase(displayName, index, 16);
                long key = ServerSettingsFunctionType.FreeDatabase(publicKeyToken, NumberStyles.HexNumber);

                byte[] ret = BuilderDesignerFunctionType.FreeDatabase(key);
                ViewTreeFunctionType.FreeDatabase(ret);
                return ret;
            }
            catch
            {
            }

            // We couldn't get the key token of the calling assembly.
            return null;
        }

        /// <summary>
        /// The finally block makes the TemplateTableFunctionType call happen even when
        /// PublishProject throws, so it always follows the FormSetFunctionType call on the same
        /// object.
        /// </summary>
        internal static byte[] ResolveAddin(Stream stream)
        {
            byte[] result;
            object lockObject;

            FormSetFunctionType.FreeDatabase(lockObject = GroupLoaderFunctionType.syncRoot);

            try
            {
                result = PublishProject(0x61, stream);
            }
            finally
            {
                TemplateTableFunctionType.FreeDatabase(lockObject);
            }

            return result;
        }

        /// <summary>
        /// On HostProtectionException from the guarded path, this reruns PublishProject without the
        /// surrounding calls. Any other exception propagates to the caller.
        /// </summary>
        internal static byte[] SearchStream(long key, Stream stream)
        {
            try
            {
                return GroupLoaderFunctionType.ResolveAddin(stream);
            }
            catch (HostProtectionException)
            {
                // HostProtectionException is thrown in partial-trust scenarios, in which case we fall back to an unlocked read.
            }

            return GroupLoaderFunctionType.PublishProject(0x61, stream);
        }

        /// <summary>
        /// The flag byte is stored complemented. Bit 0x02 requests DES decryption and bit 0x08
        /// requests Deflate decompression. The stages run in that order, so decompression reads the
        /// decrypted data. When resultStream ends up null, the rest of the stream is returned
        /// unchanged.
        /// </summary>
        internal static byte[] PublishProject(long key, Stream stream)
        {
            Stream inputStream = stream;

            MemoryStream resultStream = FileProviderFunctionType.versionList;

            // Skip the three header bytes.
            for (int i = 1; i < 4; i++)
            {
                int skipped = PageFactoryFunctionType.FreeDatabase(stream);
            }

            // Read the flags
            ushort flags = (ushort)PageFactoryFunctionType.FreeDatabase(stream);
            // Example: a stored byte 0xF5 becomes 0xFF0A after the complement, which sets bits
            // 0x02 and 0x08, so both stages run.
            flags = (ushort)~flags;

            if (0 != (flags & 0x02))
            {
                // Decrypt resource stream
                DESCryptoServiceProvider cryptProvider = BookmarkManagerFunctionType.FreeDatabase();
                // Layout after the flag byte: an 8-byte DES key, then an 8-byte IV, then the
                // encrypted body.
                byte[] keyBuffer = SymbolTreeFunctionType.FreeComponent(8);

                int count = AspectTypeFunctionType.FreeDatabase(stream, keyBuffer, 0, 8);

                StoreAttributeFunctionType.FreeDatabase(cryptProvider, keyBuffer);
                byte[] ivBuffer = SymbolTreeFunctionType.FreeComponent(8);
                count = AspectTypeFunctionType.FreeDatabase(stream, ivBuffer, 0, 8);

                // An IV of eight zero bytes is treated as a marker. It is replaced by the public
                // key token of the assembly that ConditionListFunctionType returns.
                bool allZeros = true;
                foreach (byte bbuff in ivBuffer)
                {
                    if (0 != bbuff)
                    {
                        allZeros = false;
                        break;
                    }
                }

                if (allZeros)
                {
                    ivBuffer = GroupLoaderFunctionType.GetPublicKeyToken(ConditionListFunctionType.FreeDatabase());
                }

                FunctionQueueFunctionType.FreeDatabase(cryptProvider, ivBuffer);

                if (null == GroupLoaderFunctionType.decryptStream)
                {
                    if (GroupLoaderFunctionType.decryptBufferSize == int.MaxValue)
                    {
                        ImageLayoutFunctionType.FreeDatabase(GroupLoaderFunctionType.decryptStream, (int)BuilderInvokerFunctionType.FreeDatabase(stream));
                    }
                    else
                    {
                        ImageLayoutFunctionType.FreeDatabase(GroupLoaderFunctionType.decryptStream, GroupLoaderFunctionType.decryptBufferSize);
                    }
                }

                // Rewinds the shared buffer so the decrypted output is written from its start.
                StreamTableFunctionType.FreeDatabase(GroupLoaderFunctionType.decryptStream, 0);

                ICryptoTransform decryptor = EmulatorServiceFunctionType.FreeDatabase(cryptProvider);

                int blockSizeBytes = TemplateOptionsFunctionType.FreeDatabase(decryptor);
                int bytesToRead = DomainTableFunctionType.FreeDatabase(decryptor);

                // blockBuffer holds one input block of blockSizeBytes. decryptBuffer is sized by
                // DomainTableFunctionType to receive the transform's output for that block.
                byte[] decryptBuffer = SymbolTreeFunctionType.FreeComponent(DomainTableFunctionType.FreeDatabase(decryptor));
                byte[] blockBuffer = SymbolTreeFunctionType.FreeComponent(TemplateOptionsFunctionType.FreeDatabase(decryptor));

                long totalRead = WindowAttributeFunctionType.FreeDatabase(stream);
                // Full blocks are transformed while more than one block remains. The final 1 to
                // blockSizeBytes bytes go to ServerFactoryFunctionType for the closing transform.
                // Example: with start 20, bound 52 and 8-byte blocks, blocks are read at 20, 28
                // and 36, leaving totalRead at 44. Since 44 + 8 is not below 52, the last 8 bytes
                // go to the final call.
                while (totalRead + blockSizeBytes < BuilderInvokerFunctionType.FreeDatabase(stream))
                {
                    AspectTypeFunctionType.FreeDatabase(stream, blockBuffer, 0, blockSizeBytes);
                    int bytesWritten = StoreStreamFunctionType.FreeDatabase(decryptor, blockBuffer, 0, blockSizeBytes, decryptBuffer, 0);
                    PluginInvokerFunctionType.FreeDatabase(GroupLoaderFunctionType.decryptStream, decryptBuffer, 0, bytesWritten);
                    totalRead += blockSizeBytes;
                }

                int bytesRead = AspectTypeFunctionType.FreeDatabase(stream, blockBuffer, 0, (int)(BuilderInvokerFunctionType.FreeDatabase(stream) - totalRead));
                byte[] finalBytes = ServerFactoryFunctionType.FreeDatabase(decryptor, blockBuffer, 0, (int)(BuilderInvokerFunctionType.FreeDatabase(stream) - totalRead));
                PluginInvokerFunctionType.FreeDatabase(GroupLoaderFunctionType.decryptStream, finalBytes, 0, (int)BookmarkStreamFunctionType.FreeComponent(finalBytes));

                // Later stages read the decrypted buffer, rewound to its start, instead of the
                // original stream.
                inputStream = GroupLoaderFunctionType.decryptStream;
                StreamTableFunctionType.FreeDatabase(inputStream, 0);

                resultStream = GroupLoaderFunctionType.decryptStream;
            }

            // Decompression reads inputStream, so it works on the decrypted bytes when bit 0x02
            // was also set.
            if (0 != (flags & 0x08))
            {
                // Decompress the data.
                if (null == GroupLoaderFunctionType.decompressStream)
                {
                    // While the marker size is still in place, capacity is twice the input length.
                    // For example, a 2048-byte input gives 4096.
                    if (GroupLoaderFunctionType.decompressBufferSize == int.MinValue)
                    {
                        ImageLayoutFunctionType.FreeDatabase(GroupLoaderFunctionType.decompressStream, (int)BuilderInvokerFunctionType.FreeDatabase(inputStream) * 2);
                    }
                    else
                    {
                        ImageLayoutFunctionType.FreeDatabase(GroupLoaderFunctionType.decompressStream, GroupLoaderFunctionType.decompressBufferSize);
                    }
                }

                StreamTableFunctionType.FreeDatabase(GroupLoaderFunctionType.decompressStream, 0);

                System.IO.Compression.DeflateStream deflateStream = DialogInfoFunctionType.FreeDatabase(inputStream, System.IO.Compression.CompressionMode.Decompress);

                int bytesRead;

                int BuffLen = 1000;
                byte[] decomBytes = SymbolTreeFunctionType.FreeComponent(BuffLen);

                // Reading stops at the first read that returns fewer than BuffLen bytes. For
                // example, 2500 bytes of output are read as 1000, 1000 and 500, and the 500-byte
                // read ends the loop.
                do
                {
                    bytesRead = AspectTypeFunctionType.FreeDatabase(deflateStream, decomBytes, 0, BuffLen);

                    if (bytesRead > 0)
                    {
                        PluginInvokerFunctionType.FreeDatabase(GroupLoaderFunctionType.decompressStream, decomBytes, 0, bytesRead);
                    }

                }
                while (bytesRead >= BuffLen);

                // The decompressed buffer replaces the decrypted one as the result.
                resultStream = GroupLoaderFunctionType.decompressStream;
            }

            if (null != resultStream)
            {
                return DiskDictionaryFunctionType.FreeDatabase(resultStream);
            }

            // With no buffered result, one array is read from the stream and returned as is. Its
            // size is the difference between the values BuilderInvokerFunctionType and
            // WindowAttributeFunctionType return for the stream.
            byte[] fullBytes = SymbolTreeFunctionType.FreeComponent((int)(BuilderInvokerFunctionType.FreeDatabase(stream) - WindowAttributeFunctionType.FreeDatabase(stream)));
            int readBytes = AspectTypeFunctionType.FreeDatabase(stream, fullBytes, 0, (int)BookmarkStreamFunctionType.FreeComponent(fullBytes));

            return fullBytes;
        }
    }
}
