using System.IO;
using System.Runtime.Serialization;
using System.Text;
using GarsaVik.Client.Contracts.UserSetting.Model;
using Xunit;

namespace Tests.ClientContracts
{
    /// <summary>The user's sounds, styles and workspaces as they are stored.</summary>
    public class UserSettingsTests
    {
        [Fact]
        public void StoredUserSettingsKeepTheMainStyleAndTheSoundNames()
        {
            var data = new UserSettingsData(new[] { new SoundItem(SoundsUser.Connect | SoundsUser.MarginCall, true, "Connect") },
                1, 0, new[] { new DataItem(false, "Trade") }, 1);
            var serializer = new DataContractSerializer(typeof(UserSettingsData));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, data);
            Assert.Contains(">Conncet MarginCall<", Encoding.UTF8.GetString(stream.ToArray()));

            stream.Position = 0;
            var read = (UserSettingsData)serializer.ReadObject(stream);
            Assert.Equal(1, read.MainStyleNumber);
            Assert.Equal(1, read.StyleChartNumberWhite);
            Assert.Equal(SoundsUser.Connect | SoundsUser.MarginCall, read.SoundItems[0].SoundsUser);
            Assert.Equal("Trade", read.WorkspacesSelected[0].Name);
            Assert.False(read.WorkspacesSelected[0].IsChecked);
        }

        [Fact]
        public void StyleNamesShowUnderscoresAsSpaces()
        {
            Assert.Equal("Dark Blue Sky", UserSettingsData.SplitAddin("Dark_Blue_Sky"));
            Assert.Equal("Classic", UserSettingsData.SplitAddin("Classic"));
        }
    }
}
