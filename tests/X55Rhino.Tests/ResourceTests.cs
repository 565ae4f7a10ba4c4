using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;

using X_55_Rhino;
using X_55_Rhino.Properties;
using Xunit;

namespace X55Rhino.Tests
{
    public class ResourceTests
    {
        [Fact]
        public void PlugInHoldsWhatItsJobsName()
        {
            // The font, pinned and loaded as Controller loads it, and kept pinned while the collection lives.
            byte[] font = Resources.unvr57w;
            GCHandle pinned = GCHandle.Alloc(font, GCHandleType.Pinned);
            try
            {
                using (PrivateFontCollection fonts = new PrivateFontCollection())
                {
                    fonts.AddMemoryFont(pinned.AddrOfPinnedObject(), font.Length);
                    Assert.Single(fonts.Families);
                }
            }
            finally
            {
                pinned.Free();
            }

            foreach (Bitmap image in new[] { Resources.ButtonNormal, Resources.ButtonMouseOver, Resources.ButtonHighlight })
                Assert.True(image.Width > 0 && image.Height > 0);

            // Each seed carries the balias that the programming page and Views use for its device.
            Assert.Contains("CE42E445-968C-4A74-BC30-1B3A6B461AE5", Resources.X_55_Stick_seed);
            Assert.Contains("8CC2AA25-2B7A-47B9-A9FE-78C1E06E6904", Resources.X_55_Throttle_seed);

            Assembly plugIn = typeof(X55RhinoDevice).Assembly;
            foreach (string view in new[] { "BmpStick", "BmpThrottle" })
            {
                using (Stream stream = plugIn.GetManifestResourceStream(typeof(X55RhinoDevice).Namespace + ".GFX.ProgrammingPage." + view))
                using (Image image = Image.FromStream(stream))
                    Assert.True(image.Width > 0);
            }

            // The pack URI X55ThemeXaml resolves to this entry of the assembly's WPF resources.
            using (ResourceReader reader = new ResourceReader(plugIn.GetManifestResourceStream(plugIn.GetName().Name + ".g.resources")))
                Assert.Contains("resources/generic.baml", reader.Cast<DictionaryEntry>().Select(entry => (string)entry.Key));
        }
    }
}
