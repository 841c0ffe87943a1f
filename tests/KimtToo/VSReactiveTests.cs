using KimtToo.VisualReactive;
using Xunit;

namespace Tests.KimtToo
{
    public class VSReactiveTests
    {
        [Fact]
        public void SubscribedCallbackSeesEachNewState()
        {
            string seen = null;
            // The subscription comes before SetState, so the callback is expected to run during
            // the set itself.
            VSReactive<string>.Subscribe("estado-prueba", s => seen = s);
            VSReactive<string>.SetState("estado-prueba", "nuevo");
            Assert.Equal("nuevo", seen);
            Assert.Equal("nuevo", VSReactive<string>.GetState("estado-prueba"));
        }
    }
}
