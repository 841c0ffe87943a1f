/*
 * Checks the static VSReactive store: a callback subscribed under a key receives the value set for
 * that key, which GetState then also returns, and values written by ObjectToString read back
 * through StringToObject.
 */
using KimtToo.VisualReactive;
using System;
using System.Runtime.Serialization;
using Xunit;

namespace Tests.KimtToo
{
    public class VSReactiveTests
    {
        [Fact]
        public void SubscribedCallbackSeesEachNewState()
        {
            string seen = null;
            VSReactive<string>.Subscribe("estado-prueba", s => seen = s);
            VSReactive<string>.SetState("estado-prueba", "nuevo");
            Assert.Equal("nuevo", seen);
            Assert.Equal("nuevo", VSReactive<string>.GetState("estado-prueba"));
        }

        [Fact]
        public void StringToObjectReadsBackStateValuesAndNoOtherType()
        {
            DateTime fecha = new DateTime(2024, 5, 1);
            Assert.Equal("nuevo", VSReactive.StringToObject(VSReactive.ObjectToString("nuevo")));
            Assert.Equal(42, VSReactive.StringToObject(VSReactive.ObjectToString(42)));
            Assert.Equal(fecha, VSReactive.StringToObject(VSReactive.ObjectToString(fecha)));
            // The round trip of a Version must throw SerializationException, so StringToObject is
            // not expected to rebuild every type.
            Assert.Throws<SerializationException>(() => VSReactive.StringToObject(VSReactive.ObjectToString(new Version(1, 2))));
        }
    }
}
