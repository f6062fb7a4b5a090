using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;

namespace Client.UIX
{
	internal sealed class SolutionAttributeTreeNodeEditor
	{
		private static readonly object syncRoot;

		private static readonly MemoryStream decryptedBuffer;

		private static readonly MemoryStream decompressedBuffer;

		static SolutionAttributeTreeNodeEditor()
		{
			decryptedBuffer = new MemoryStream(0);
			decompressedBuffer = new MemoryStream(0);
			syncRoot = new object();
		}

		private static byte[] GetPublicKeyToken(Assembly assembly)
		{
			try
			{
				string text = assembly.FullName;
				int num;
				if ((num = text.IndexOf("PublicKeyToken=")) < 0)
				{
					num = text.IndexOf("publickeytoken=");
				}
				if (num >= 0)
				{
					num += 15;
					if (text[num] != 'n' && text[num] != 'N')
					{
						string token = text.Substring(num, 16);
						long value = FormDesignerClientScope.FreeDatabase(token, NumberStyles.HexNumber);
						byte[] bytes = TextFileClientScope.FreeDatabase(value);
						BookmarkSettingsClientScope.FreeDatabase(bytes);
						return bytes;
					}
				}
			}
			catch
			{
			}
			return null;
		}

		internal static byte[] ResolveAddin(Stream stream)
		{
			lock (syncRoot)
			{
				return PublishProject(97L, stream);
			}
		}

		/// <summary>
		/// Обертка для вызова <see cref="ResolveAddin(Stream)" /> в условиях неполного доверия.
		/// </summary>
		internal static byte[] SearchStream(long key, Stream stream)
		{
			try
			{
				return ResolveAddin(stream);
			}
			catch (HostProtectionException)
			{
				return PublishProject(97L, stream);
			}
		}

		internal static byte[] PublishProject(long key, Stream input)
		{
			Stream source = input;
			MemoryStream result = null;
			for (int i = 1; i < 4; i++)
			{
				input.ReadByte();
			}
			ushort flags = (ushort)input.ReadByte();
			flags = (ushort)(~flags);
			if ((flags & 2) != 0)
			{
				DESCryptoServiceProvider des = new DESCryptoServiceProvider();
				byte[] iv = new byte[8];
				input.Read(iv, 0, 8);
				ActivatorSiteClientScope.FreeDatabase(des, iv);
				byte[] keyBytes = new byte[8];
				input.Read(keyBytes, 0, 8);
				bool isEmpty = true;
				foreach (byte b in keyBytes)
				{
					if (b != 0)
					{
						isEmpty = false;
						break;
					}
				}
				if (isEmpty)
				{
					keyBytes = GetPublicKeyToken(ProjectLayoutTreeNodeEditor.FreeDatabase());
				}
				NetworkTokenClientScope.FreeDatabase(des, keyBytes);
				decryptedBuffer.Position = 0L;
				ICryptoTransform transform = des.CreateDecryptor();
				int inputBlockSize = transform.InputBlockSize;
				byte[] outputBlock = new byte[transform.OutputBlockSize];
				byte[] inputBlock = new byte[transform.InputBlockSize];
				int position;
				for (position = (int)input.Position; position + inputBlockSize < input.Length; position += inputBlockSize)
				{
					input.Read(inputBlock, 0, inputBlockSize);
					int count = transform.TransformBlock(inputBlock, 0, inputBlockSize, outputBlock, 0);
					decryptedBuffer.Write(outputBlock, 0, count);
				}
				input.Read(inputBlock, 0, (int)(input.Length - position));
				byte[] finalBlock = transform.TransformFinalBlock(inputBlock, 0, (int)(input.Length - position));
				decryptedBuffer.Write(finalBlock, 0, finalBlock.Length);
				source = decryptedBuffer;
				source.Position = 0L;
				result = decryptedBuffer;
			}
			if ((flags & 8) != 0)
			{
				decompressedBuffer.Position = 0L;
				DeflateStream deflateStream = new DeflateStream(source, CompressionMode.Decompress);
				int bufferSize = 1000;
				byte[] buffer = new byte[bufferSize];
				int read;
				do
				{
					read = deflateStream.Read(buffer, 0, bufferSize);
					if (read > 0)
					{
						decompressedBuffer.Write(buffer, 0, read);
					}
				}
				while (read >= bufferSize);
				result = decompressedBuffer;
			}
			if (result != null)
			{
				return ComponentConverterClientScope.FreeDatabase(result);
			}
			byte[] data = new byte[input.Length - input.Position];
			input.Read(data, 0, data.Length);
			return data;
		}
	}
}
