/*
 * Turns a resource stream into a byte array, optionally decrypting it with DES and inflating it
 * with Deflate, as chosen by a flags value in the stream's header. SearchStream is the entry point
 * used by the string table and the assembly resolver. It goes through ResolveAddin, which brackets
 * the work with paired helper calls on the shared syncRoot, and retries without them if a
 * HostProtectionException is thrown. PublishProject does the decoding into two static memory
 * buffers shared by all calls. When neither flag is set, the bytes left after the header are
 * returned as read.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;

namespace Common.UI {
   internal sealed class PcitureProviderClientScope {
      /// <summary>
      /// This object is passed to the helpers called before and after PublishProject in
      /// ResolveAddin.
      /// </summary>
      private static readonly object syncRoot;
      private static readonly Int32 decryptCapacity;
      private static readonly Int32 inflateCapacity;
      private static readonly MemoryStream decryptBuffer;
      private static readonly MemoryStream inflateBuffer;

      static PcitureProviderClientScope() {
         decryptBuffer=null;
         inflateBuffer=null;
         // With these values, PublishProject sizes its buffers from the stream rather than from a
         // fixed capacity.
         decryptCapacity=Int32.MaxValue;
         inflateCapacity=Int32.MinValue;
         // Both buffers are created once here and reused by every PublishProject call.
         decryptBuffer=ActivityTokenFunctionType.FreeDatabase(0);
         inflateBuffer=ActivityTokenFunctionType.FreeDatabase(0);
         syncRoot=EditorProviderFunctionType.FreeDatabase();
      }

      public PcitureProviderClientScope() { }

      /// <summary>
      ///    If the assembly was signed with a strong name, this method can be used to extract the public strong name token from that assembly. Otherwise, it will return null.
      /// </summary>
      private static Byte[] GetPublicKeyToken(Assembly assembly) {
         // Any failure while reading the name or parsing the token, such as a short or non-hex
         // token, ends in the catch and yields null instead of an exception.
         try
         {
            String fullName = WindowEventArgsFunctionType.FreeDatabase(assembly);
            int index = SelectionAttributeFunctionType.FreeDatabase(fullName,
                                                                    "PublicKeyToken=");
            if(index < 0) {
               index= SelectionAttributeFunctionType
                  .FreeDatabase(fullName,
                                 "publickeytoken=");
            }
            if(index < 0) {
               return null;
            }
            // 15 is the length of "PublicKeyToken=", so index now points at the token's first
            // character. An 'n' or 'N' there is the start of the text "null".
            index+= 15;
            if(CommandTableFunctionType.FreeDatabase(fullName, index) == 'n' || CommandTableFunctionType.FreeDatabase(fullName, index) == 'N') {
               return null;
            }
            // A token is 16 hex characters, for example 'a1b2c3d4e5f60718', parsed as one 64-bit
            // value.
            String tokenText = FunctionLayoutFunctionType.FreeDatabase(fullName, index, 16);
            long token = PartitionInfoFunctionType.FreeDatabase(tokenText, System.Globalization.NumberStyles.HexNumber);
            byte[] tokenBytes = ActivatorEditorFunctionType.FreeDatabase(token);
            PcitureServiceFunctionType.FreeDatabase(tokenBytes);
            return tokenBytes;
         }
         catch {
         }
         return null;
      }

      internal static Byte[] ResolveAddin(Stream stream) {
         Object syncObject;
         Byte[] result;
         // The closing helper runs in the finally block even when PublishProject throws, so the
         // two calls stay paired.
         ActivityLoaderFunctionType.FreeDatabase(syncObject = PcitureProviderClientScope.syncRoot);
         try {
            result = PublishProject(97, stream);

         }
         finally {
            StreamInvokerFunctionType.FreeDatabase(syncObject);
         }
         return result;
      }

      internal static Byte[] SearchStream(long length, Stream stream) {
         // Only a HostProtectionException leads to the unbracketed retry; any other exception
         // propagates to the caller.
         try {
            return ResolveAddin(stream);
         } catch(System.Security.HostProtectionException) {
            // Unable to acquire the lock, process without it
            return PublishProject(97, stream);
         }
      }

      internal static Byte[] PublishProject(long length, Stream stream) {
         Stream source = stream;
         MemoryStream output = null;
         int index;
         // The first three header reads are discarded, so the next read lands on the flags.
         for(index = 1 ; index < 4 ; index++) {
            DiskSettingsFunctionType.FreeDatabase(stream);
         }
         var flags = (ushort)DiskSettingsFunctionType.FreeDatabase(stream); // Flags
         // The flags are stored complemented and are tested after inverting. For example, a raw
         // 0xFFF5 inverts to 0x000A, which sets bit 2 (decrypt) and bit 8 (inflate).
         flags = (ushort)~flags;
         if((flags & 2) != 0)
         {
            DESCryptoServiceProvider des = StreamFunctionType.FreeDatabase();
            Byte[] iv = new Byte[8];
            // The layout after the flags is fixed: 8 bytes given to the provider through
            // DiskStreamFunctionType, then 8 key bytes, then the ciphertext.
            FileHelperFunctionType.FreeDatabase(stream, iv, 0, 8);
            DiskStreamFunctionType.FreeDatabase(des, iv);
            var key = new Byte[8];
            FileHelperFunctionType.FreeDatabase(stream, key, 0, 8); // Read key
            Boolean allZero = true;
            foreach(Byte b in key) {
               if(b != 0) {
                  allZero=false;
                  break;
               }
            }
            // In that case, the key becomes the token GetPublicKeyToken extracts from the assembly
            // returned by EmulatorStreamFunctionType.
            if(allZero) // Check if whole array is equal to 0
            {
               key=GetPublicKeyToken(EmulatorStreamFunctionType.FreeDatabase());
            }
            ProjectEventArgsFunctionType.FreeDatabase(des, key);
            if(decryptBuffer == null) {
               if(PcitureProviderClientScope.decryptCapacity == Int32.MaxValue) {
                  MenuScopeFunctionType.FreeDatabase(decryptBuffer, (int)MethodFunctionType.FreeDatabase(stream));
               } else {
                  MenuScopeFunctionType.FreeDatabase(decryptBuffer, PcitureProviderClientScope.decryptCapacity);
               }
            }
            OutlineQueueFunctionType.FreeDatabase(decryptBuffer, 0L);
            ICryptoTransform transform = QueueInvokerFunctionType.FreeDatabase(des);
            int inputBlockSize = DatabaseOptionsFunctionType.FreeDatabase(transform);
            WindowResolverFunctionType.FreeDatabase(transform);
            var outputBlock = new Byte[WindowResolverFunctionType.FreeDatabase(transform)];
            var inputBlock = new Byte[DatabaseOptionsFunctionType.FreeDatabase(transform)];
            var position = (int)FileSettingsFunctionType.FreeDatabase(stream);
            int written;
            // The loop transforms full blocks while more than one block remains, and the strict <
            // leaves the last block for the final transform. For example, with the header ending
            // at 40, a bound of 64 and 8-byte blocks, the loop covers bytes 40 to 56 and the last
            // 8 go to the final call.
            while(position + inputBlockSize < MethodFunctionType.FreeDatabase(stream)) {
               FileHelperFunctionType.FreeDatabase(stream, inputBlock, 0, inputBlockSize);
               written=ToolbarCollectionFunctionType.FreeDatabase(transform, inputBlock, 0, inputBlockSize, outputBlock, 0);
               ResourceSiteFunctionType.FreeDatabase(decryptBuffer, outputBlock, 0, written);
               position+=inputBlockSize;
            }
            FileHelperFunctionType
               .FreeDatabase(stream,
                              inputBlock,
                              0,
                              (int)(MethodFunctionType.FreeDatabase(stream) - position));
            byte[] finalBlock = ComponentTypeFunctionType.FreeDatabase(transform,
                                                                     inputBlock,
                                                                     0,
                                                                     (int)(MethodFunctionType.FreeDatabase(stream) - position));
            ResourceSiteFunctionType.FreeDatabase(decryptBuffer, finalBlock, 0, finalBlock.Length);
            // The decrypted buffer becomes the input of the inflate step and is reset with 0
            // first, so inflation reads it from its start.
            source = decryptBuffer;
            OutlineQueueFunctionType.FreeDatabase(source, 0L);
            output = decryptBuffer;
         }
         // Inflation reads from source, which is the decrypted buffer or the original stream past
         // its header, so both flags can apply, in that order.
         if((flags & 8) != 0)
         {
            if(inflateBuffer == null) {
               if(inflateCapacity == Int32.MinValue) {
                  MenuScopeFunctionType.FreeDatabase(inflateBuffer,
                                                      (int)MethodFunctionType.FreeDatabase(source) * 2);
               } else {
                  MenuScopeFunctionType.FreeDatabase(inflateBuffer, inflateCapacity);
               }
            }
            OutlineQueueFunctionType.FreeDatabase(inflateBuffer, 0L);
            DeflateStream inflater = GroupLayoutFunctionType.FreeDatabase(source,
                                                                          CompressionMode
                                                                             .Decompress);
            // The loop stops after the first read shorter than 1000 bytes. For example, reads of
            // 1000, 1000 and 340 bytes append 2340 in total.
            const int chunkSize = 1000;
            int read = 0;
            Byte[] chunk = new Byte[chunkSize];
            do {
               read=FileHelperFunctionType.FreeDatabase(inflater, chunk, 0, chunkSize);
               if(read > 0) {
                  ResourceSiteFunctionType.FreeDatabase(inflateBuffer, chunk, 0, read);
               }
            } while(read >= chunkSize);
            output = inflateBuffer;
         }
         // When inflation ran, its buffer supersedes the decrypted one as the output.
         if(output != null) {
            return AddinDesignerFunctionType.FreeDatabase(output);
         }
         // With no transform, the array is sized as the difference of the same two helper readings
         // that bound the decrypt loop, so only the unread tail is copied.
         var remaining = new Byte[MethodFunctionType.FreeDatabase(stream) - FileSettingsFunctionType
            .FreeDatabase(stream)];
         FileHelperFunctionType.FreeDatabase(stream, remaining, 0, remaining.Length);
         return remaining;
      }
   }
}
