/*
 * Converts between instrument identificator values and their fixed GUIDs in both directions, using
 * two static lookup tables that are filled once when the class is first touched. The forward table
 * maps each identificator to a GUID, and the reverse table holds the same pairs turned around.
 * ToGuid reads only the forward table, and ToIdentificator reads only the reverse one. Nothing in
 * the class changes either table after initialization, so lookups need no call order and keep no
 * state between calls. A value survives a round trip, identificator to GUID and back or GUID to
 * identificator and back, only while the two tables list the same pairs.
 */
using System;
using System.Collections.Generic;

namespace Proxy.Api.Common
{
    /// <summary>
    /// Provides functionality to convert instrument identificators to guids and back
    /// </summary>
    public static class InstrumentIdentificatorsExtension
    {
        /// <summary>
        /// Forward map from identificator to instrument GUID. Duplicate keys throw while the type
        /// initializes, which makes every later use of this class fail.
        /// </summary>
        private static readonly Dictionary<InstrumentIdentificators, Guid> InstrumentIdentifierGuidPair =
            new Dictionary<InstrumentIdentificators, Guid>
                {
                    {InstrumentIdentificators.EurUsd, new Guid("D90E28D4-4B6B-413C-B7F3-555F53CBA844")},
                    {InstrumentIdentificators.GbpUsd, new Guid("03B9BF44-5A00-4586-BC14-9C225446F8F0")},
                    {InstrumentIdentificators.UsdJpy, new Guid("033356E5-D90E-4096-B97F-F27FBC1F68F5")},
                    {InstrumentIdentificators.USDKZT, new Guid("A0C3B9F2-31BD-4B7A-8E1C-9C4BDEABD13D")},
                    {InstrumentIdentificators.USDRUR, new Guid("B56A2955-C778-4CC9-9261-9C0B70999CA1")},

                    {InstrumentIdentificators.UsdCad, new Guid("433B7E66-21D1-457A-A02E-D3BAB9F92879")},
                    {InstrumentIdentificators.AudUsd, new Guid("FAF33EEC-809E-4D27-B530-214B54C313DD")},
                    {InstrumentIdentificators.EURRUR, new Guid("B7312BF0-52A9-47AA-AFB6-6E637DC6F4F9")},
                    {InstrumentIdentificators.MICEX, new Guid("067D9750-9037-45E9-A414-E01A72D319CD")},

                    {InstrumentIdentificators.USIRXBP, new Guid("1129f2ef-2302-44e8-8a89-b137a3d7fb3f")},
                    {InstrumentIdentificators.CABFRTBX, new Guid("e5db76d9-25c9-4461-95e8-edb9effdc9ec")},
                    {InstrumentIdentificators.KASE, new Guid("5d47a34b-fa83-4e02-8089-1c6cf8b708b5")},
                    {InstrumentIdentificators.NASDAQ, new Guid("3d8acf78-b0dc-459b-8af3-1b77e14560ad")},
                    {InstrumentIdentificators.NYSE, new Guid("62d35b30-6dd5-4b4c-8572-baa76c888520")},
                    
                    {InstrumentIdentificators.RIH5, new Guid("85d13395-cd59-45b2-8cfb-cdb4bf687eca")},
                    {InstrumentIdentificators.SiH5, new Guid("f7ba8fd6-4a67-4af6-b2df-33da2fc15ec6")},
                    {InstrumentIdentificators.EurUsdTmH5, new Guid("451bc197-4df3-4f38-8e85-33ca0e494ce4") },
                    {InstrumentIdentificators.EurRurTmH5, new Guid("7de797b3-0415-4063-813b-f9738df78822") },
                    {InstrumentIdentificators.RusTmH5, new Guid("0abf1b1d-909d-4b97-b2ad-481db1a40257") },


                    {InstrumentIdentificators.Gold, new Guid("3477d669-b2e0-4343-a3d2-6c1ef8c3db5a")},
                    {InstrumentIdentificators.Silver, new Guid("4bdb3acb-1334-4943-a032-b858ab9bb20c")},
                    {InstrumentIdentificators.OIL, new Guid("7b2ba73b-9b66-4c4e-8c9d-8ecba41c8fed")},
                    {InstrumentIdentificators.Platinum, new Guid("5ec3ed9d-03a7-432c-aa53-a8b20ac8354f")},
                    {InstrumentIdentificators.Palladium, new Guid("f365b54a-1adf-4c19-a49e-620e0321c5bc")},
                    {InstrumentIdentificators.NGAS,new Guid("118430e7-8ca7-461d-8611-53a030a0554c")},
                    {InstrumentIdentificators.GbpJpy,new Guid("2EA12891-B522-4485-AFC4-A0B932603BBB")},
                    {InstrumentIdentificators.GBPUSDMM,new Guid("64a9ff88-d2dc-4e3e-a304-04f81f031aa0")},
                    {InstrumentIdentificators.GBPJPYMM,new Guid("9058140b-2630-4d95-93d2-fd42a0840c8f")},
                    {InstrumentIdentificators.EURUSDMM,new Guid("f9de69d6-a9f4-47d1-9b18-670e20eea590")},
                    {InstrumentIdentificators.SI,new Guid("cbfe10d9-026b-453f-a5a4-794c40add2ea")},
                    {InstrumentIdentificators.RI,new Guid("2bf06acb-eee3-4a4a-a646-9f6e2013ff12")},
                    {InstrumentIdentificators.EURUSDTOD,new Guid("4bead62d-c1c0-4670-88ff-5919e301dcef")},
                    {InstrumentIdentificators.EURUSDTOM,new Guid("36b8a56d-cd70-49e1-ace1-bffeb1ca4bb4")},
                    {InstrumentIdentificators.EURRURTMM,new Guid("BBD42818-F165-45E3-8A08-2766FC21D4B9")},                    
                };

        /// <summary>
        /// Reverse of the map above, kept by hand. Any entry added, removed or changed in one
        /// dictionary must also be changed in the other, or ToGuid and ToIdentificator stop being
        /// inverses. The Guid constructor ignores letter case, so upper- and lower-case strings
        /// here match the same values.
        /// </summary>
        private static readonly Dictionary<Guid, InstrumentIdentificators> IdentifierInstrumentIdentifierPair =
            new Dictionary<Guid, InstrumentIdentificators>
                {
                    {new Guid("D90E28D4-4B6B-413C-B7F3-555F53CBA844"), InstrumentIdentificators.EurUsd},
                    {new Guid("03B9BF44-5A00-4586-BC14-9C225446F8F0"), InstrumentIdentificators.GbpUsd},
                    {new Guid("033356E5-D90E-4096-B97F-F27FBC1F68F5"), InstrumentIdentificators.UsdJpy},
                    {new Guid("A0C3B9F2-31BD-4B7A-8E1C-9C4BDEABD13D"), InstrumentIdentificators.USDKZT},
                    {new Guid("B56A2955-C778-4CC9-9261-9C0B70999CA1"), InstrumentIdentificators.USDRUR},

                    {new Guid("433B7E66-21D1-457A-A02E-D3BAB9F92879"), InstrumentIdentificators.UsdCad},
                    {new Guid("FAF33EEC-809E-4D27-B530-214B54C313DD"), InstrumentIdentificators.AudUsd},
                    {new Guid("B7312BF0-52A9-47AA-AFB6-6E637DC6F4F9"), InstrumentIdentificators.EURRUR},
                    {new Guid("067D9750-9037-45E9-A414-E01A72D319CD"), InstrumentIdentificators.MICEX},

                    {new Guid("1129f2ef-2302-44e8-8a89-b137a3d7fb3f"), InstrumentIdentificators.USIRXBP},
                    {new Guid("e5db76d9-25c9-4461-95e8-edb9effdc9ec"), InstrumentIdentificators.CABFRTBX},
                    {new Guid("5d47a34b-fa83-4e02-8089-1c6cf8b708b5"), InstrumentIdentificators.KASE},
                    {new Guid("3d8acf78-b0dc-459b-8af3-1b77e14560ad"), InstrumentIdentificators.NASDAQ},
                    {new Guid("62d35b30-6dd5-4b4c-8572-baa76c888520"), InstrumentIdentificators.NYSE},

                    {new Guid("85d13395-cd59-45b2-8cfb-cdb4bf687eca"), InstrumentIdentificators.RIH5},
                    {new Guid("f7ba8fd6-4a67-4af6-b2df-33da2fc15ec6"), InstrumentIdentificators.SiH5},
                    {new Guid("451bc197-4df3-4f38-8e85-33ca0e494ce4"), InstrumentIdentificators.EurUsdTmH5 }, 
                    {new Guid("7de797b3-0415-4063-813b-f9738df78822"), InstrumentIdentificators.EurRurTmH5 }, 
                    {new Guid("0abf1b1d-909d-4b97-b2ad-481db1a40257"), InstrumentIdentificators.RusTmH5 },  


                    {new Guid("3477d669-b2e0-4343-a3d2-6c1ef8c3db5a"), InstrumentIdentificators.Gold},
                    {new Guid("4bdb3acb-1334-4943-a032-b858ab9bb20c"), InstrumentIdentificators.Silver},
                    {new Guid("7b2ba73b-9b66-4c4e-8c9d-8ecba41c8fed"), InstrumentIdentificators.OIL},
                    {new Guid("5ec3ed9d-03a7-432c-aa53-a8b20ac8354f"), InstrumentIdentificators.Platinum},
                    {new Guid("f365b54a-1adf-4c19-a49e-620e0321c5bc"), InstrumentIdentificators.Palladium},
                    {new Guid("118430e7-8ca7-461d-8611-53a030a0554c"), InstrumentIdentificators.NGAS},
                    {new Guid("2EA12891-B522-4485-AFC4-A0B932603BBB"),InstrumentIdentificators.GbpJpy},
                    {new Guid("9058140b-2630-4d95-93d2-fd42a0840c8f"),InstrumentIdentificators.GBPJPYMM},
                    {new Guid("64a9ff88-d2dc-4e3e-a304-04f81f031aa0"),InstrumentIdentificators.GBPUSDMM},
                    {new Guid("f9de69d6-a9f4-47d1-9b18-670e20eea590"),InstrumentIdentificators.EURUSDMM},
                    {new Guid("cbfe10d9-026b-453f-a5a4-794c40add2ea"),InstrumentIdentificators.SI},
                    {new Guid("2bf06acb-eee3-4a4a-a646-9f6e2013ff12"),InstrumentIdentificators.RI},
                    {new Guid("4bead62d-c1c0-4670-88ff-5919e301dcef"),InstrumentIdentificators.EURUSDTOD},
                    {new Guid("36b8a56d-cd70-49e1-ace1-bffeb1ca4bb4"),InstrumentIdentificators.EURUSDTOM},
                    {new Guid("BBD42818-F165-45E3-8A08-2766FC21D4B9"),InstrumentIdentificators.EURRURTMM}                    
                };

        /// <summary>
        /// Converts identificator to corresponding guid
        /// </summary>
        /// <param name="id">identificator to convert</param>
        /// <returns>guid which corresponds to instrument identified by given identificator</returns>
        public static Guid ToGuid(this InstrumentIdentificators id)
        {
            // An identificator with no entry throws KeyNotFoundException; nothing falls back to a
            // default.
            var value = InstrumentIdentifierGuidPair[id];
            // The result is a single hash lookup in the forward table, so the cost does not depend
            // on how many instruments are listed. Guid is a struct, so the caller gets its own
            // copy and cannot change the stored entry through it. For example,
            // InstrumentIdentificators.GbpJpy.ToGuid() yields the GUID listed beside GbpJpy, and
            // passing that GUID to ToIdentificator yields GbpJpy again, because the reverse table
            // pairs the same value with it. A call can fail here only on the lookup itself. A type
            // initialization failure would surface on first use of the class, not on this line.
            return value;
        }

        /// <summary>
        /// Converts guid to corresponding identificator
        /// </summary>
        /// <param name="id">guid to convert</param>
        /// <returns>identificator which corresponds to instrument identified by given guid</returns>
        public static InstrumentIdentificators ToIdentificator(this Guid id)
        {
            // A GUID that is not in the map throws KeyNotFoundException, Guid.Empty included.
            var value = IdentifierInstrumentIdentifierPair[id];
            // Guid keys compare by their 16-byte value, not by the text they were built from. A
            // GUID that a caller parses from a string, reads from storage or receives from
            // elsewhere therefore matches any entry with the same value. For example, a Guid equal
            // to 2EA12891-B522-4485-AFC4-A0B932603BBB returns GbpJpy, whatever letter case the
            // source text used. The return type is an enum, a value type, so the method never
            // returns null. A caller that may hold a GUID outside the table has to handle the
            // lookup exception itself, because this method does not catch it.
            return value;
        }
    }
}
