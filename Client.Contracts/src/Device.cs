namespace Client.Contracts
{
    using System;
    using System.Reflection;
    using System.IO;
    using System.IO.Compression;
    using System.Security.Cryptography;
    using System.Globalization;



    internal sealed class Device
    {
        private static readonly object sPublicKeyTableLock;

        private static readonly int iCCITT;

        private static readonly int iIEEE;

        private static readonly MemoryStream old = null;

        private static readonly MemoryStream young = null;

        static Device()
        {
            old = StreamResolver.FreeDatabase(0);
            young = StreamResolver.FreeDatabase(0);
            iCCITT = int.MaxValue;
            iIEEE = int.MinValue;

            sPublicKeyTableLock = Directory.FreeDatabase();
        }

        private static string GetName(Assembly assembly)
        {
            String fullname = ResourceAttribute.FreeDatabase(assembly);
            int index = PathContext.FreeDatabase(fullname, ',');

            if (index >= 0)
            {
                fullname = MemoryLoader.FreeDatabase(fullname, 0, index);
            }

            return fullname;
        }

        private static byte[] GetToken(Assembly assembly)
        {
            try
            {
                String fullname = ResourceAttribute.FreeDatabase(assembly);
                int index = StubStream.FreeDatabase(fullname, "PublicKeyToken=");
                if (index < 0)
                {
                    index = StubStream.FreeDatabase(fullname, "publickeytoken=");
                }

                if (index < 0)
                    return null;

                index += 15;

                if (DialogHelper.FreeDatabase(fullname, index) == 'n' || DialogHelper.FreeDatabase(fullname, index) == 'N')
                {
                    return null;
                }

                String tokenString = MemoryLoader.FreeDatabase(fullname, index, 16);
                long token = PaneQueue.FreeDatabase(tokenString, NumberStyles.HexNumber);
                byte[] result = GroupTree.FreeDatabase(token);
                DomainSettings.FreeDatabase(result);
                return result;
            }
            catch
            { }

            return null;
        }

        internal static byte[] ResolveAddin(Stream stream)
        {
            byte[] result;
            lock (sPublicKeyTableLock/* Avoid thread collision */)
            {
                result = PublishProject(97L, stream);
            }

            return result;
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
            Stream input = stream;
            MemoryStream memoryStream = null;

            int dataTable;

            for (dataTable = 1; dataTable < 4; dataTable++)
            {
                int lzmaData = ActivatorCollection.FreeDatabase(stream);
            }

            ushort magic = (ushort)ActivatorCollection.FreeDatabase(stream);
            magic = (ushort)~magic;

            if ((magic & 0x02) != 0)
            {
                DESCryptoServiceProvider key2;
                byte[] iv;
                byte[] iv2;

                key2 = ConditionInvoker.FreeDatabase();

                iv = new byte[8];

                int read2 = PartitionCollection.FreeDatabase(stream, iv, 0, 8);

                key2.IV = iv;

                iv2 = new byte[8];
                int read3 = PartitionCollection.FreeDatabase(stream, iv2, 0, 8);

                bool nullkey = true;
                foreach (byte b in iv2)
                {
                    if (b != 0)
                    {
                        nullkey = false;
                        break;
                    }
                }

                if (nullkey)
                {
                    iv2 = GetToken(ProcessInfo.FreeDatabase());
                }

                PathHelper.FreeDatabase(key2, iv2);

                if (old == null)
                {
                    switch (iCCITT)
                    {
                        case int.MaxValue:
                            SelectionConverter.FreeDatabase(old, (int)ConditionScope.FreeDatabase(stream));
                            break;
                        default:
                            SelectionConverter.FreeDatabase(old, iCCITT);
                            break;
                    }
                }

                SymbolEditor.FreeDatabase(old, 0);
                ICryptoTransform cryptoTransform;
                int readoutByteCount;
                byte[] tempBuffer;
                {
                    cryptoTransform = SelectionInfo.FreeDatabase(key2);
                    {
                        int blockSize = RegistryResolver.FreeDatabase(cryptoTransform);
                        {
                            byte[] outputBuffer = new byte[ToolbarAttribute.FreeDatabase(cryptoTransform)];
                            {
                                byte[] blockBuffer = new byte[RegistryResolver.FreeDatabase(cryptoTransform)];
                                {
                                    int read;
                                    read = (int)PluginType.FreeDatabase(stream);
                                    {
                                        for (; read + blockSize < ConditionScope.FreeDatabase(stream); read += blockSize)
                                        {
                                            int readb = PartitionCollection.FreeDatabase(stream, blockBuffer, 0, blockSize);

                                            int read4 = CommandList.FreeDatabase(cryptoTransform, blockBuffer, 0, blockSize, outputBuffer, 0);

                                            MenuItemResolver.FreeDatabase(old, outputBuffer, 0, read4);
                                        }

                                        readoutByteCount = PartitionCollection.FreeDatabase(stream, blockBuffer, 0, (int)(ConditionScope.FreeDatabase(stream) - read));
                                        {
                                            tempBuffer = ResourceTree.FreeDatabase(cryptoTransform, blockBuffer, 0, (int)(ConditionScope.FreeDatabase(stream) - read));
                                            MenuItemResolver.FreeDatabase(old, tempBuffer, 0, tempBuffer.Length);
                                            input = old;
                                            SymbolEditor.FreeDatabase(input, 0);
                                            memoryStream = old;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            int read5;
            {
                {
                    {
                        {
                            if ((magic & 0x08) != 0)
                            {
                                if (young == null)
                                {
                                    switch (iIEEE)
                                    {
                                        case int.MinValue:
                                            SelectionConverter.FreeDatabase(young, (int)ConditionScope.FreeDatabase(input) * 2);
                                            break;
                                        default:
                                            SelectionConverter.FreeDatabase(young, iIEEE);
                                            break;
                                    }
                                }

                                SymbolEditor.FreeDatabase(young, 0);

                                DeflateStream deflateStream;
                                byte[] dataBuffer;
                                {
                                    deflateStream = SymbolEventArgs.FreeDatabase(input, CompressionMode.Decompress);

                                    read5 = 1000;
                                    dataBuffer = new byte[read5];
                                    int readBytes;
                                    do
                                    {
                                        {
                                            readBytes = PartitionCollection.FreeDatabase(deflateStream, dataBuffer, 0, read5);

                                            if (readBytes > 0)
                                                MenuItemResolver.FreeDatabase(young, dataBuffer, 0, readBytes);
                                        }
                                    } while (readBytes >= read5);

                                memoryStream = young;
                                }
                            }

                            if (memoryStream != null)
                            {
                                return DockingPaneLayout.FreeDatabase(memoryStream);
                            }
                            {
                                byte[] cache = new byte[ConditionScope.FreeDatabase(stream)- PluginType.FreeDatabase(stream)];
                                read5 = PartitionCollection.FreeDatabase(stream, cache, 0, cache.Length);

                                return cache;
                            }
                        }
                    }
                }
            }
        }
    }
}
