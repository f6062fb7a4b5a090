/*
 * Decodes a payload stream whose header says whether the rest is DES-encrypted,
 * deflate-compressed, both or neither, and returns the resulting bytes. ResolveAddin brackets
 * PublishProject with calls on syncRoot. SearchStream calls PublishProject directly when that
 * bracket throws HostProtectionException. PublishProject reads the header, decrypts into
 * decryptBuffer, then inflates from that buffer (or from the input) into decompressBuffer. Both
 * buffers are static and are reset at the start of each use, so every decode shares them.
 * GetPublicKeyToken supplies the IV when the stored one is all zero bytes.
 */
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;

namespace Client.DataLayer
{
internal sealed class ContextContextTreeNodeEditor
{
/// <summary>
/// Bits tested after the flag value has been inverted in PublishProject.
/// </summary>
const byte EncryptedFlag = 0x2;
const byte CompressedFlag = 0x8;

static readonly MemoryStream decryptBuffer = FileInfoTreeNodeEditor.FreeDatabase(0);
static readonly MemoryStream decompressBuffer = FileInfoTreeNodeEditor.FreeDatabase(0);
static readonly object syncRoot = MenuDesignerTreeNodeEditor.FreeDatabase();
static readonly int decryptBufferSize = int.MaxValue;
static readonly int decompressBufferSize = int.MinValue;
static readonly byte reservedByte;

/// <summary>
/// Returns the text before the first comma of the string given for the assembly, or the whole
/// string when it has no comma; for "A, B" the result is "A".
/// </summary>
static string GetAssemblyName(Assembly assembly)
{
string publicKeyTag = ProjectProviderTreeNodeEditor.FreeDatabase(assembly);
int index = MemoryHelperTreeNodeEditor.FreeDatabase(publicKeyTag, ',');
if (index >= 0) publicKeyTag = SolutionDesignerTreeNodeEditor.FreeDatabase(publicKeyTag, 0, index);
return publicKeyTag;
}

/// <summary>
/// Finds "PublicKeyToken=" in either of two casings and skips its 15 characters. It parses the next
/// 16 characters as a hex number, which becomes the returned byte array. Returns null when the
/// marker is absent, when an n or N follows it, or when any step throws.
/// </summary>
static byte[] GetPublicKeyToken(Assembly assembly)
{
try
{
string publicKeyTag = ProjectProviderTreeNodeEditor.FreeDatabase(assembly);
int start = PartitionDictionaryTreeNodeEditor.FreeDatabase(publicKeyTag, "PublicKeyToken=");
if (start < 0) start = PartitionDictionaryTreeNodeEditor.FreeDatabase(publicKeyTag, "publickeytoken=");

if (start < 0) return null;
start += 15;
if (ConfigEditorTreeNodeEditor.FreeDatabase(publicKeyTag, start) == 'n' || ConfigEditorTreeNodeEditor.FreeDatabase(publicKeyTag, start) == 'N') return null;

var publicKey = SolutionDesignerTreeNodeEditor.FreeDatabase(publicKeyTag, start, 16);
var keyToken = ActionConverterTreeNodeEditor.FreeDatabase(publicKey, NumberStyles.HexNumber);

var hexToken = EmulatorTreeTreeNodeEditor.FreeDatabase(keyToken);
PageListTreeNodeEditor.FreeDatabase(hexToken);
return hexToken;
}
catch
{
}
return null;
}

/// <summary>
/// Each decode reuses the static buffers, so it runs between the call on syncRoot and the matching
/// call in finally. The finally call also runs when decoding throws.
/// </summary>
internal static byte[] ResolveAddin(Stream input)
{
byte[] result;
object syncObject;
ConfigCollectionTreeNodeEditor.FreeDatabase(syncObject = ContextContextTreeNodeEditor.syncRoot);
try
{
result = PublishProject(97L, input);
}
finally
{
XmlFileContextTreeNodeEditor.FreeDatabase(syncObject);
}
return result;
}

/// <summary>
/// On HostProtectionException the same decode is retried without the syncRoot bracket.
/// </summary>
internal static byte[] SearchStream(long reserved, Stream input)
{
try
{
return ResolveAddin(input);
}
catch (HostProtectionException)
{
return PublishProject(97L, input);
}
}

internal static byte[] PublishProject(long reserved, Stream input)
{
Stream deflateBuffer = input;
MemoryStream resultBuffer = null;
// Three leading header values are read and discarded before the flag value.
for (int i = 1; i < 4; i++)
{
int headerByte = DeviceQueueTreeNodeEditor.FreeDatabase(input);
}
ushort flags = (ushort)DeviceQueueTreeNodeEditor.FreeDatabase(input);
// The flag value is stored inverted: a read of 0xF5 becomes 0xFF0A after the cast, which sets both
// bit 0x2 and bit 0x8.
flags = (ushort)(~flags);
if ((flags & EncryptedFlag) != 0)
{
DESCryptoServiceProvider crypto = StubSerializerTreeNodeEditor.FreeDatabase();
byte[] desKey = new byte[8];
int bytesRead = TreeNodeResolverTreeNodeEditor.FreeDatabase(input, desKey, 0, 8);
PluginFactoryTreeNodeEditor.FreeDatabase(crypto, desKey);

byte[] desIV = new byte[8];
bytesRead = TreeNodeResolverTreeNodeEditor.FreeDatabase(input, desIV, 0, 8);

// An IV made only of zero bytes is replaced by the token that GetPublicKeyToken returns.
bool allzeroes = true;
for (int i = 0; i < desIV.Length; i += 1)
{
if (desIV[i] != 0)
{
allzeroes = false;
break;
}
}
if (allzeroes)
{
desIV = GetPublicKeyToken(TextFileInvokerTreeNodeEditor.FreeDatabase());
}

PathTokenTreeNodeEditor.FreeDatabase(crypto, desIV);

if (decryptBuffer == null)
{
if (decryptBufferSize == int.MaxValue) XmlFileTableTreeNodeEditor.FreeDatabase(decryptBuffer, (int)BitmapSiteTreeNodeEditor.FreeDatabase(input));
else XmlFileTableTreeNodeEditor.FreeDatabase(decryptBuffer, decryptBufferSize);
}
MethodConverterTreeNodeEditor.FreeDatabase(decryptBuffer, 0L);
ICryptoTransform desDecryptTransform = DeviceEditorTreeNodeEditor.FreeDatabase(crypto);
int desBlockSize = OptionsDictionaryTreeNodeEditor.FreeDatabase(desDecryptTransform);
int desOutputBlockSize = EmulatorSiteTreeNodeEditor.FreeDatabase(desDecryptTransform);

byte[] decryptedBlock = new byte[EmulatorSiteTreeNodeEditor.FreeDatabase(desDecryptTransform)];
byte[] encryptedBlock = new byte[OptionsDictionaryTreeNodeEditor.FreeDatabase(desDecryptTransform)];

// bytesProcessed starts at the current input position, so the header is already counted.
int bytesProcessed = (int)ProjectAttributeTreeNodeEditor.FreeDatabase(input);
// Full blocks are transformed while at least one more byte remains after them, and the rest goes
// to the final transform. With 8-byte blocks, position 20 and length 45, blocks start at 20, 28
// and 36, and the single byte at 44 is finalised.
while (bytesProcessed + desBlockSize < BitmapSiteTreeNodeEditor.FreeDatabase(input))
{
TreeNodeResolverTreeNodeEditor.FreeDatabase(input, encryptedBlock, 0, desBlockSize);
int encBytesProcessed = AddinEditorTreeNodeEditor.FreeDatabase(desDecryptTransform, encryptedBlock, 0, desBlockSize, decryptedBlock, 0);
DeploymentSettingsTreeNodeEditor.FreeDatabase(decryptBuffer, decryptedBlock, 0, encBytesProcessed);
bytesProcessed += desBlockSize;
}
TreeNodeResolverTreeNodeEditor.FreeDatabase(input, encryptedBlock, 0, (int)(BitmapSiteTreeNodeEditor.FreeDatabase(input) - bytesProcessed));
byte[] finalInBuffer = EditorDictionaryTreeNodeEditor.FreeDatabase(desDecryptTransform, encryptedBlock, 0, (int)(BitmapSiteTreeNodeEditor.FreeDatabase(input) - bytesProcessed));

DeploymentSettingsTreeNodeEditor.FreeDatabase(decryptBuffer, finalInBuffer, 0, finalInBuffer.Length);
// The decrypted output is rewound so that the decompression step, if any, reads from it instead of
// from the input.
deflateBuffer = decryptBuffer;
MethodConverterTreeNodeEditor.FreeDatabase(deflateBuffer, 0L);
resultBuffer = decryptBuffer;
}

if ((flags & CompressedFlag) != 0)
{
if (decompressBuffer == null)
{
if (decompressBufferSize == int.MinValue) XmlFileTableTreeNodeEditor.FreeDatabase(decompressBuffer, (int)BitmapSiteTreeNodeEditor.FreeDatabase(deflateBuffer) * 2);
else XmlFileTableTreeNodeEditor.FreeDatabase(decompressBuffer, decompressBufferSize);
}
MethodConverterTreeNodeEditor.FreeDatabase(decompressBuffer, 0L);
DeflateStream decompressor = ProjectTreeNodeEditor.FreeDatabase(deflateBuffer, CompressionMode.Decompress);

int read;
// Reading stops at the first read that returns fewer than 1000 bytes.
int blockSize = 1000;
byte[] block = new byte[blockSize];
do
{
read = TreeNodeResolverTreeNodeEditor.FreeDatabase(decompressor, block, 0, blockSize);

if (read > 0)
{
DeploymentSettingsTreeNodeEditor.FreeDatabase(decompressBuffer, block, 0, read);
}
}
while (read >= blockSize);

resultBuffer = decompressBuffer;
}
// With neither flag set, the bytes from the current input position to the end are copied out
// unchanged.
if (resultBuffer != null) return ActionTreeTreeNodeEditor.FreeDatabase(resultBuffer);
else
{
byte[] output = new byte[BitmapSiteTreeNodeEditor.FreeDatabase(input) - ProjectAttributeTreeNodeEditor.FreeDatabase(input)];
TreeNodeResolverTreeNodeEditor.FreeDatabase(input, output, 0, output.Length);
return output;
}
}
}
}
