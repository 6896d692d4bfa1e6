using System.Reflection;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Controls.Options;
using TorbeRo.S3Client.Options;
using Xunit;

namespace Tests.Explorer.Options
{
    /// <summary>
    /// The Glacier multipart page keeps only part sizes that are powers of two.
    /// </summary>
    public class GlacierPartSizeTests
    {
        [Fact]
        public void PartSizeMustBeAPowerOfTwo()
        {
            GlacierOptions.SetInstance(new GlacierOptions());
            using (var form = new Form())
            using (var page = new GlacierMultipartUploadOptions())
            {
                form.Controls.Add(page);
                form.Show();
                page.PreInit();
                NumericUpDown size = (NumericUpDown)typeof(GlacierMultipartUploadOptions).GetField("numChunkSize", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                Assert.Equal(1, size.Value);

                size.Text = "16";
                Assert.Equal("16", size.Text);
                size.Text = "12";
                Assert.Equal("16", size.Text);
                size.Text = "x";
                Assert.Equal("16", size.Text);
                page.Apply();
            }
            Assert.Equal(16L * 1024 * 1024, GlacierOptions.Instance.ChunkSize);
        }
    }
}
