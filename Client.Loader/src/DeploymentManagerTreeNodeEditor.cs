using System;

namespace Client.Loader
{
    internal sealed class DeploymentManagerTreeNodeEditor
    {
        internal static readonly byte[] versionList;

        static DeploymentManagerTreeNodeEditor()
        {
            if (versionList == null)
            {
                string resourceName = "Q2xpZW50LkxvYWRlciQ=";
                var nameBytes = Convert.FromBase64String(resourceName);
                resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                var stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                versionList = ToolboxLayoutTreeNodeEditor.SearchStream(97L, stream);
            }
        }

        internal static string FreeDatabase(int offset)
        {
            int length = 0;

            if ((DeploymentManagerTreeNodeEditor.versionList[offset] & 0x80) == 0)
            {
                length = DeploymentManagerTreeNodeEditor.versionList[offset];
                offset += 1;
            }
            else if ((DeploymentManagerTreeNodeEditor.versionList[offset] & 0x40) == 0)
            {
                length = ((DeploymentManagerTreeNodeEditor.versionList[offset] & ~0x80) << 8);
                length |= DeploymentManagerTreeNodeEditor.versionList[offset + 1];
                offset += 2;
            }
            else
            {
                length = ((DeploymentManagerTreeNodeEditor.versionList[offset] & ~0xC0) << 24);
                length |= DeploymentManagerTreeNodeEditor.versionList[offset + 1] << 16;
                length |= DeploymentManagerTreeNodeEditor.versionList[offset + 2] << 8;
                length |= DeploymentManagerTreeNodeEditor.versionList[offset + 3];
                offset += 4;
            }
            if (length < 1)
                return string.Empty;

            string value = System.Text.Encoding.Unicode.GetString(DeploymentManagerTreeNodeEditor.versionList, offset, length);
            return string.Intern(value);
        }
    }
}
