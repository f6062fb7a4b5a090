/*
 * Turns a stream into a byte array according to a flag value read from its header. If one bit is
 * set, the rest of the stream is DES-decrypted. If another is set, it is inflated with
 * DeflateStream. Otherwise the remaining bytes are returned as read. The decrypt and inflate
 * buffers are static and shared, so ResolveAddin serializes decoding with a lock.
 * GetPublicKeyToken supplies a replacement IV parsed from an assembly's identity string.
 */
namespace Common.Tools {
using System.Reflection;
using System.Globalization;
using System.IO.Compression;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.IO;

internal sealed class ReferenceConverterClientScope { 
 /// <summary>
 /// Lock object taken by ResolveAddin around each decode, because the static buffers are reused
 /// between calls.
 /// </summary>
 private static readonly object syncRoot;
private static readonly MemoryStream decryptedBuffer = ContextProviderClientScope.versionList;
private static readonly MemoryStream decompressedBuffer = ContextProviderClientScope.versionList;
/// <summary>
/// int.MaxValue and int.MinValue act as markers that the buffer size should be derived from the
/// stream length.
/// </summary>
private static readonly int decryptedCapacity = int.MaxValue;
private static readonly int decompressedCapacity = int.MinValue;
private static readonly byte unusedFlag;
static ReferenceConverterClientScope() {
decryptedBuffer = ActivatorSetClientScope.FreeDatabase(0);
decompressedBuffer = ActivatorSetClientScope.FreeDatabase(0);
syncRoot = PackageFactoryClientScope.FreeDatabase();
}
public ReferenceConverterClientScope() {
}
/// <summary>
/// Keeps only the text before the first comma of the assembly's string, or the whole string if it
/// has none.
/// </summary>
private static string GetAssemblyName(Assembly assembly) { 
 string name = DiskLoaderClientScope.FreeDatabase(assembly);
int commaIndex = ResourceDesignerClientScope.FreeDatabase(name, ',');
if (commaIndex >= 0) {
name = AssemblyFactoryClientScope.FreeDatabase(name, 0, commaIndex);
}
return name;
}
/// <summary>
/// Finds the token marker in either letter case and moves past its 15 characters. A value starting
/// with n or N returns the preset result. Otherwise 16 hex digits are parsed into a long and turned
/// into bytes. Any exception yields null.
/// </summary>
private static byte[] GetPublicKeyToken(Assembly assembly) {
 try { 
 string fullName = DiskLoaderClientScope.FreeDatabase(assembly);
int index = DriveAttributeClientScope.FreeDatabase(fullName, "PublicKeyToken=");
if (index < 0) {
index = DriveAttributeClientScope.FreeDatabase(fullName, "publickeytoken=");
}
if (index < 0) {
return ComponentClientScope.versionList;
}
index += 15;
if (IconTableClientScope.FreeDatabase(fullName, index) == 'n' || IconTableClientScope.FreeDatabase(fullName, index) == 'N') {
return ComponentClientScope.versionList;
}
string tokenText = AssemblyFactoryClientScope.FreeDatabase(fullName, index, 16);
long tokenValue = FileSetClientScope.FreeDatabase(tokenText, NumberStyles.HexNumber);
byte[] token = StreamLoaderClientScope.FreeDatabase(tokenValue);
ClientTypeClientScope.FreeDatabase(token);
return token;
}
catch {
}
return null;
}
internal static byte[] ResolveAddin(Stream input) {
byte[] result;
object lockObject;
// The try/finally releases the lock even if decoding throws.
ConditionStreamClientScope.FreeDatabase(lockObject = syncRoot);
try {
result = PublishProject(97, input);
}
finally {
ServerInfoClientScope.FreeDatabase(lockObject);
}
return result;
}
internal static byte[] SearchStream(long version, Stream input) {
try {
return ResolveAddin(input);
}
catch (HostProtectionException) {
return PublishProject(97, input);
}
}
internal static byte[] PublishProject(long version, Stream input) {
Stream source = input;
MemoryStream output = ContextProviderClientScope.versionList;
// Three header reads are discarded. The fourth read is bit-inverted to form the flags.
for (int headerIndex = 1; headerIndex < 4; headerIndex++) {
DatabaseClientScope.FreeDatabase(input);
}
ushort flags = (ushort) DatabaseClientScope.FreeDatabase(input);
flags = (ushort) ~flags;
if ((flags & 2) != 0) {
DESCryptoServiceProvider des = BuilderSetClientScope.FreeDatabase();
byte[] key = ActivityProviderClientScope.FreeComponent(8);
PackageCollectionClientScope.FreeDatabase(input, key, 0, 8);
PaneStreamClientScope.FreeDatabase(des, key);
byte[] iv = ActivityProviderClientScope.FreeComponent(8);
PackageCollectionClientScope.FreeDatabase(input, iv, 0, 8);
bool ivEmpty = true;
byte[] ivBytes = iv;
int ivIndex = 0;
while (ivIndex < PartitionLoaderClientScope.FreeComponent(ivBytes)) {
byte ivByte = ivBytes[ivIndex];
if (ivByte != 0) {
ivEmpty = false;
break;
}
ivIndex++;
}
// When every IV byte read from the stream is zero, the IV comes from GetPublicKeyToken instead.
if (ivEmpty) {
iv = GetPublicKeyToken(TextFileTableClientScope.FreeDatabase());
}
XmlFileHelperClientScope.FreeDatabase(des, iv);
if (decryptedBuffer == null) {
if (decryptedCapacity == int.MaxValue) {
// With the MaxValue marker, the buffer is sized to the input's length.
SolutionSettingsClientScope.FreeDatabase(decryptedBuffer, (int) LineSettingsClientScope.FreeDatabase(input));
}
else {
SolutionSettingsClientScope.FreeDatabase(decryptedBuffer, decryptedCapacity);
}
}
OutlineTableClientScope.FreeDatabase(decryptedBuffer, 0);
ICryptoTransform decryptor = SelectionCollectionClientScope.FreeDatabase(des);
int inputBlockSize = DriveDictionaryClientScope.FreeDatabase(decryptor);
int outputBlockSize = ConfigDictionaryClientScope.FreeDatabase(decryptor);
byte[] outputBlock = ActivityProviderClientScope.FreeComponent(outputBlockSize);
byte[] inputBlock = ActivityProviderClientScope.FreeComponent(inputBlockSize);
int position = (int) PageConverterClientScope.FreeDatabase(input);
// Whole blocks are transformed while more than one block remains. With 8-byte blocks, position 20
// and length 44, blocks at 20 and 28 are processed and the final 8 bytes go to the final-block
// call.
while (position + inputBlockSize < LineSettingsClientScope.FreeDatabase(input)) {
PackageCollectionClientScope.FreeDatabase(input, inputBlock, 0, inputBlockSize);
int written = DiskConverterClientScope.FreeDatabase(decryptor, inputBlock, 0, inputBlockSize, outputBlock, 0);
TreeNodeOptionsClientScope.FreeDatabase(decryptedBuffer, outputBlock, 0, written);
position += inputBlockSize;
}
PackageCollectionClientScope.FreeDatabase(input, inputBlock, 0, (int) (LineSettingsClientScope.FreeDatabase(input) - position));
byte[] finalBlock = ActivityClientScope.FreeDatabase(decryptor, inputBlock, 0, (int) (LineSettingsClientScope.FreeDatabase(input) - position));
TreeNodeOptionsClientScope.FreeDatabase(decryptedBuffer, finalBlock, 0, (int) PartitionLoaderClientScope.FreeComponent(finalBlock));
// Decrypted bytes become the source for the optional inflate step, read from the start.
source = decryptedBuffer;
OutlineTableClientScope.FreeDatabase(source, 0);
output = decryptedBuffer;
}
if ((flags & 8) != 0) {
if (decompressedBuffer == null) {
if (decompressedCapacity == int.MinValue) {
// With the MinValue marker, the buffer starts at twice the source length.
SolutionSettingsClientScope.FreeDatabase(decompressedBuffer, (int) LineSettingsClientScope.FreeDatabase(source) * 2);
}
else {
SolutionSettingsClientScope.FreeDatabase(decompressedBuffer, decompressedCapacity);
}
}
OutlineTableClientScope.FreeDatabase(decompressedBuffer, 0);
DeflateStream inflater = ContextManagerClientScope.FreeDatabase(source, CompressionMode.Decompress);
int chunkSize = 1000;
byte[] chunk = ActivityProviderClientScope.FreeComponent(chunkSize);
int read;
do {
read = PackageCollectionClientScope.FreeDatabase(inflater, chunk, 0, chunkSize);
if (read > 0) {
TreeNodeOptionsClientScope.FreeDatabase(decompressedBuffer, chunk, 0, read);
}
}
while (read >= chunkSize);
output = decompressedBuffer;
}
if (output != null) {
return TreeNodeInfoClientScope.FreeDatabase(output);
}
// Without an output buffer, the bytes from the current position to the end are read directly. The
// checked cast throws OverflowException if that span exceeds int.MaxValue.
byte[] raw = ActivityProviderClientScope.FreeComponent(checked((int) unchecked(LineSettingsClientScope.FreeDatabase(input) - PageConverterClientScope.FreeDatabase(input))));
PackageCollectionClientScope.FreeDatabase(input, raw, 0, (int) PartitionLoaderClientScope.FreeComponent(raw));
return raw;
}
}
}
