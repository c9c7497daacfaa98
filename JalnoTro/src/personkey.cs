/*
 * Models an RFID key held by a person and finds the stored key that matches a raw chip reading. A
 * reading arrives as a technology id and its bytes. FindPersonKey (a database query) or
 * FindPersonKeyLocal (an in-memory list) checks the length and looks the key up by its MIVEZO
 * code. When the single global settings row allows Wiegand26, it also looks the key up by the
 * reading's last 3 bytes, and the private Check methods throw when a hit's stored technology or
 * bytes disagree with the reading. SetData and the Set methods fill the code fields those lookups
 * match on, PreciseInfos upgrades a Wiegand26 or MIVEZO key from a richer reading of the same
 * chip, and the string properties format the stored code for display and error messages.
 */
namespace JalnoTro
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Linq.Expressions;
    
    /// <summary>
    /// The MetadataType attribute points DataAnnotations at personkeyMetadata, so the Required and
    /// Display attributes declared there apply to this class's name property.
    /// </summary>
    [MetadataType(typeof(personkeyMetadata))]
    public class personkey : BaseModel, Lantavex.Entity.IKeyEquatable<personkey>, Lantavex.Base.IComparableByKey<personkey>
    {
        /// <summary>
        /// Backing fields for the properties further down. Every setter passes its field to
        /// BaseModel.SetProperty together with the property name.
        /// </summary>
        private int _personkeyid;
        private int? _personid;
        private string _name;
        private KeyTechId _keytechid;
        private int? _persondutyid;
        /// <summary>
        /// Which code fields are filled depends on keytechid. For example, FullEM fills fullemcode,
        /// viscode and wiegand26code, while MIVEZO fills only viscode.
        /// </summary>
        private byte[] _wiegand26code;
        private byte[] _fullemcode;
        private byte[] _fullmifarecode;
        private byte[] _viscode;
        private KeyType _keytype;
        private person _person;
        private ICollection<authentication> _authentications;
        private ICollection<personkeyassignmenthistory> _personkeyassignmenthistories;
        private wiegand26codes _wiegand26codes;
        private ICollection<dooropening> _dooropenings;
        private ICollection<signal> _signals;

        /// <summary>
        /// Null unless this key's most recent assignment went to its current person.
        /// </summary>
        public DateTime? AssignedOn { get
            {
                // Enumerates the whole history collection in memory and takes the entry with the
                // greatest assignmentdate. An empty collection gives null, so the property returns
                // null.
                personkeyassignmenthistory la = personkeyassignmenthistories.OrderByDescending(pkah => { return pkah.assignmentdate; }).FirstOrDefault();
                // If the latest entry names a different person than personid, the key has since
                // been reassigned or unassigned, and null is returned instead of a stale date.
                if (la != null && la.personid == personid) return la.assignmentdate;
                return null;
            }
        }



        /// <summary>
        /// Resolves a reading against a query, so the filters run in the query provider. Each
        /// technology has its own length rule. SingleOrDefault makes any lookup throw if two stored
        /// keys share the searched code. The result is null when nothing matches, and when both the
        /// MIVEZO and the Wiegand26 lookup find a key, the Wiegand26 hit is returned after the two
        /// are checked to be the same key.
        /// </summary>
        public static personkey FindPersonKey(CsbehereDbContext dbctx, IQueryable<personkey> pkqueryable, KeyTechId keytechid, byte[] obj)
        {
            // Shared by every case below. It always requires exactly 3 bytes, whichever part of
            // the reading they were cut from.
            personkey FindByWiegand26(byte[] wiegand26)
            {
                if (wiegand26.Length != 3) throw new ArgumentException("wiegand26");
                // Matches through the wiegand26codes navigation entity rather than the key's own
                // wiegand26code column, then steps back to its personkey. When no row matches, the
                // ?. makes the result null.
                return pkqueryable.Select(k => k.wiegand26codes).Where(w => w != null && w.wiegand26code == wiegand26).SingleOrDefault()?.personkey;
            }

            // Technologies not listed here fall through to the exception at the end of the method.
            switch (keytechid)
            {
                case KeyTechId.Wiegand26:
                    {
                        // The settings table must hold exactly one row, because Single throws
                        // otherwise. A null allowwiegand26 counts as disabled, so a plain
                        // Wiegand26 reading is refused unless the flag is explicitly true.
                        if (!(dbctx.csbehereglobals.Single().allowwiegand26 ?? false))
                        {
                            throw new InvalidOperationException("Čipy wiegand26 nejsou v databázi povoleny");
                        }

                        // A Wiegand26 reading is exactly the 3-byte code, so it is looked up
                        // unchanged.
                        if (obj.Length != 3)
                        {
                            throw new ArgumentException(string.Format("Invalid data length {0} for wiegand26 rfid!", obj.Length));
                        }

                        personkey pk = FindByWiegand26(obj);

                        return pk;
                    }
                case KeyTechId.FullEM:
                    {

                        if (obj.Length != 5)
                        {
                            throw new ArgumentException(string.Format("Invalid data length {0} for em!", obj.Length));
                        }
                        // An EM code is 5 bytes, and its last 4 are the MIVEZO code. For example, EM
                        // 0A-11-22-33-44 gives MIVEZO 11-22-33-44 and Wiegand26 22-33-44.
                        byte[] last4em = obj.Skip(1).ToArray();

                        // The MIVEZO match is checked first, so a key stored with a different full EM
                        // code is rejected even if the Wiegand26 lookup would also find it.
                        personkey s_pk = pkqueryable.Where(w => w.viscode == last4em).SingleOrDefault();
                        // Throws if the MIVEZO hit is a stored EM key whose first byte differs, or
                        // a key of another technology such as Mifare.
                        CheckFullEMKeyFoundByMIVEZO(s_pk, obj);

                        // Without the global flag, only the MIVEZO result is used, and keys stored
                        // purely as Wiegand26 cannot be found by an EM reading.
                        if (dbctx.csbehereglobals.Single().allowwiegand26 ?? false)
                        {
                            byte[] wiegand26 = obj.Skip(2).ToArray();
                            // The Wiegand26 hit may be a Wiegand26-only key that the MIVEZO lookup
                            // could never find, so it is searched separately.
                            personkey w26_pk = FindByWiegand26(wiegand26);
                            if (w26_pk != null)
                            {
                                CheckFullEMKeyFoundByWiegand26(w26_pk, obj);
                                if (s_pk != null)
                                {
                                    // Two different keys matching the same chip would be
                                    // ambiguous, so the method throws instead of picking one.
                                    if (w26_pk != s_pk) throw new InvalidOperationException("EM klic nalezenej jak podle wiegandu26, tak podle mivezo kodu, ale pokazdy jinej?!");
                                }
                                // The Wiegand26 hit wins. It has already passed the check above
                                // and, if a MIVEZO hit exists, equals it.
                                return w26_pk;
                            }
                        }
                        // Reached when Wiegand26 is disabled or found nothing, and may be null.
                        return s_pk;
                    }
                case KeyTechId.Mifare:
                    {
                        // These are the 4-, 7- and 10-byte UID sizes Mifare chips use. Any other
                        // length is rejected before a code is derived.
                        if (obj.Length != 4 && obj.Length != 7 && obj.Length != 10)
                        {
                            throw new ArgumentException("Invalid data length for mifare!");
                        }

                        // The MIVEZO code is derived by the context's helper, not cut from the
                        // reading here, and it is compared whole against stored viscode values.
                        byte[] viscode = CsbehereDbContext.GetMIVEZOCodeFromMifare(obj);

                        personkey s_pk = pkqueryable.Where(w => w.viscode == viscode).SingleOrDefault();
                        // Accepts a MIVEZO key as is. A Mifare key must equal the full reading,
                        // and a key of any other technology makes this throw.
                        CheckMifareKeyFoundByMIVEZO(obj, s_pk);

                        if (dbctx.csbehereglobals.Single().allowwiegand26 ?? false)
                        {
                            // Takes the last 3 bytes whatever the UID length. For example,
                            // 04-A1-B2-C3-D4-E5-F6 gives D4-E5-F6.
                            byte[] wiegand26 = obj.Skip(obj.Length - 3).ToArray();
                            personkey w26_pk = FindByWiegand26(wiegand26);
                            if (w26_pk != null)
                            {
                                // Unlike the MIVEZO check, this also accepts a Wiegand26-only key.
                                // A MIVEZO key passes only if its code equals the one derived from
                                // the reading.
                                CheckMifareKeyFoundByWiegand26(obj, w26_pk);
                                if (s_pk != null)
                                {
                                    if (w26_pk != s_pk) throw new InvalidOperationException("Mifare klic nalezenej jak podle wiegandu26, tak podle mivezo kodu, ale pokazdy jinej?!");
                                }
                                return w26_pk;
                            }
                        }
                        return s_pk;
                    }
                // A plain MIVEZO reading accepts a hit of any stored technology without a Check
                // call.
                case KeyTechId.MIVEZO:
                    {
                        if (obj.Length != 4)
                        {
                            throw new ArgumentException("Invalid data length for mivezo!");
                        }

                        // Plain MIVEZO has no Wiegand26 fallback, so only an exact 4-byte MIVEZO match
                        // is found.
                        personkey pk = pkqueryable.Where(w => w.viscode == obj).SingleOrDefault();

                        return pk;
                    }
                // A MIVEZO-EM reading is 4 bytes and is matched both as a MIVEZO code and, when
                // allowed, by its last 3 bytes.
                case KeyTechId.VISEM:
                    {
                        if (obj.Length != 4)
                        {
                            throw new ArgumentException("Invalid data length for mivezo!");
                        }

                        personkey s_pk = pkqueryable.Where(w => w.viscode == obj).SingleOrDefault();
                        // Passes EM, MIVEZO and MIVEZO-EM keys and throws for Wiegand26 or Mifare
                        // keys found this way.
                        CheckVISEMKeyFoundByMIVEZO(obj, s_pk);

                        if (dbctx.csbehereglobals.Single().allowwiegand26 ?? false)
                        {
                            // A MIVEZO-EM reading is the 4-byte MIVEZO code, and its last 3 bytes are
                            // the Wiegand26 code.
                            byte[] wiegand26 = obj.Skip(1).ToArray();
                            // For example, 12-34-56-78 is searched as 34-56-78.
                            personkey w26_pk = FindByWiegand26(wiegand26);
                            if (w26_pk != null)
                            {
                                // A hit that is not Wiegand26-only must have a viscode equal to
                                // all 4 bytes of the reading.
                                CheckVISEMKeyFoundByWiegand26(obj, w26_pk);
                                if (s_pk != null)
                                {
                                    if (w26_pk != s_pk) throw new InvalidOperationException("MIVEZO EM klic nalezenej jak podle wiegandu26, tak podle mivezo kodu, ale pokazdy jinej?!");
                                }
                                return w26_pk;
                            }
                        }

                        return s_pk;
                    }

            }
            // Reached by any keytechid without a case above, including Wiegand26 readings'
            // siblings not handled here and undefined enum values.
            throw new ArgumentException(string.Format("unknown key tech {0}!", keytechid));
        }

        /// <summary>
        /// Applies the same rules as FindPersonKey to keys already held in memory. Byte arrays are
        /// compared by content with SequenceEqual, and keys whose code field is null are skipped
        /// instead of compared.
        /// </summary>
        public static personkey FindPersonKeyLocal(CsbehereDbContext dbctx, IEnumerable<personkey> pkenumerable, KeyTechId keytechid, byte[] obj)
        {
            personkey FindByWiegand26(byte[] wiegand26)
            {
                if (wiegand26.Length != 3) throw new ArgumentException("wiegand26");
                // Unlike the query version, this matches on each key's own wiegand26code field,
                // not on the wiegand26codes navigation entity.
                return pkenumerable.Where(w => w.wiegand26code != null && w.wiegand26code.SequenceEqual(wiegand26)).SingleOrDefault();
            }

            switch (keytechid)
            {
                case KeyTechId.Wiegand26:
                    {
                        // Same global flag rule as the query version: the single settings row must
                        // have allowwiegand26 set to true.
                        if (!(dbctx.csbehereglobals.Single().allowwiegand26 ?? false))
                        {
                            throw new InvalidOperationException("Čipy wiegand26 nejsou v databázi povoleny");
                        }

                        if (obj.Length != 3)
                        {
                            throw new ArgumentException(string.Format("Invalid data length {0} for wiegand26 rfid!", obj.Length));
                        }

                        personkey pk = FindByWiegand26(obj);

                        return pk;
                    }
                case KeyTechId.FullEM:
                    {

                        if (obj.Length != 5)
                        {
                            throw new ArgumentException(string.Format("Invalid data length {0} for em!", obj.Length));
                        }
                        byte[] last4em = obj.Skip(1).ToArray();

                        // Compares the last 4 EM bytes with every stored viscode by content. A
                        // duplicate match makes SingleOrDefault throw.
                        personkey s_pk = pkenumerable.Where(w => w.viscode != null && w.viscode.SequenceEqual(last4em)).SingleOrDefault();
                        CheckFullEMKeyFoundByMIVEZO(s_pk, obj);

                        if (dbctx.csbehereglobals.Single().allowwiegand26 ?? false)
                        {
                            byte[] wiegand26 = obj.Skip(2).ToArray();
                            personkey w26_pk = FindByWiegand26(wiegand26);
                            if (w26_pk != null)
                            {
                                CheckFullEMKeyFoundByWiegand26(w26_pk, obj);
                                if (s_pk != null)
                                {
                                    // Both lookups must agree on one key, or the reading is
                                    // treated as ambiguous.
                                    if (w26_pk != s_pk) throw new InvalidOperationException("EM klic nalezenej jak podle wiegandu26, tak podle mivezo kodu, ale pokazdy jinej?!");
                                }
                                return w26_pk;
                            }
                        }
                        return s_pk;
                    }
                case KeyTechId.Mifare:
                    {
                        if (obj.Length != 4 && obj.Length != 7 && obj.Length != 10)
                        {
                            throw new ArgumentException("Invalid data length for mifare!");
                        }

                        byte[] viscode = CsbehereDbContext.GetMIVEZOCodeFromMifare(obj);

                        // Same derived MIVEZO code as in the query version, compared by content.
                        personkey s_pk = pkenumerable.Where(w => w.viscode != null && w.viscode.SequenceEqual(viscode)).SingleOrDefault();
                        CheckMifareKeyFoundByMIVEZO(obj, s_pk);

                        if (dbctx.csbehereglobals.Single().allowwiegand26 ?? false)
                        {
                            // The last 3 bytes of the reading, whatever its length among 4, 7 and
                            // 10.
                            byte[] wiegand26 = obj.Skip(obj.Length - 3).ToArray();
                            personkey w26_pk = FindByWiegand26(wiegand26);
                            if (w26_pk != null)
                            {
                                CheckMifareKeyFoundByWiegand26(obj, w26_pk);
                                if (s_pk != null)
                                {
                                    if (w26_pk != s_pk) throw new InvalidOperationException("Mifare klic nalezenej jak podle wiegandu26, tak podle mivezo kodu, ale pokazdy jinej?!");
                                }
                                return w26_pk;
                            }
                        }
                        return s_pk;
                    }
                case KeyTechId.MIVEZO:
                    {
                        if (obj.Length != 4)
                        {
                            throw new ArgumentException("Invalid data length for mivezo!");
                        }

                        // As in the query version, the hit is returned without checking its
                        // technology.
                        personkey pk = pkenumerable.Where(w => w.viscode != null && w.viscode.SequenceEqual(obj)).SingleOrDefault();

                        return pk;
                    }
                case KeyTechId.VISEM:
                    {
                        if (obj.Length != 4)
                        {
                            throw new ArgumentException("Invalid data length for mivezo!");
                        }

                        // The 4-byte reading is compared directly with each stored viscode.
                        personkey s_pk = pkenumerable.Where(w => w.viscode != null && w.viscode.SequenceEqual(obj)).SingleOrDefault();
                        CheckVISEMKeyFoundByMIVEZO(obj, s_pk);

                        if (dbctx.csbehereglobals.Single().allowwiegand26 ?? false)
                        {
                            // Drops the first byte. For example, 12-34-56-78 becomes 34-56-78.
                            byte[] wiegand26 = obj.Skip(1).ToArray();
                            personkey w26_pk = FindByWiegand26(wiegand26);
                            if (w26_pk != null)
                            {
                                CheckVISEMKeyFoundByWiegand26(obj, w26_pk);
                                if (s_pk != null)
                                {
                                    if (w26_pk != s_pk) throw new InvalidOperationException("MIVEZO EM klic nalezenej jak podle wiegandu26, tak podle mivezo kodu, ale pokazdy jinej?!");
                                }
                                return w26_pk;
                            }
                        }

                        return s_pk;
                    }

            }
            throw new ArgumentException(string.Format("unknown key tech {0}!", keytechid));
        }

        /// <summary>
        /// Checks a key found by the last 3 bytes of a 5-byte EM reading. A null key passes. A
        /// stored Wiegand26 key cannot be checked further and is accepted. A stored EM key must
        /// match all 5 bytes. A MIVEZO or MIVEZO-EM key must match the last 4 bytes.
        /// </summary>
        private static void CheckFullEMKeyFoundByWiegand26(personkey pk, byte[] searched)
        {
            // No hit means nothing to verify, so callers can pass a lookup result straight in.
            if (pk == null) return;

            switch (pk.keytechid)
            {
                // A Wiegand26-only key stores just the 3 bytes that already matched, so there is
                // nothing more to compare.
                case KeyTechId.Wiegand26:
                    break;
                case KeyTechId.FullEM:
                    // The message names the owner through person?., so a key with no loaded person
                    // still produces a message.
                    if (!pk.fullemcode.SequenceEqual(searched)) throw new InvalidOperationException("EM čip 0x" + BitConverter.ToString(searched) + " byl sice nalezen podle posledních 3 bajtů, ale první 2 bajty neodpovídají nalezenému čipu " + pk.RFIDDataAsNormalString + "(" + pk.RFIDDataAsMIVEZOString + ") uživatele " + pk.person?.lastnamefirstname + "!");
                    break;
                case KeyTechId.MIVEZO:
                case KeyTechId.VISEM:
                    // Skip(1) yields the 4 bytes that correspond to a MIVEZO code. For example, an
                    // EM reading 0A-11-22-33-44 must meet a stored viscode 11-22-33-44.
                    if (!pk.viscode.SequenceEqual(searched.Skip(1))) throw new InvalidOperationException("EM čip 0x" + BitConverter.ToString(searched) + " byl sice nalezen podle posledních 3 bajtů, ale první bajt neodpovídá nalezenému čipu " + pk.RFIDDataAsNormalString + "(" + pk.RFIDDataAsMIVEZOString + ") uživatele " + pk.person?.lastnamefirstname + "!");
                    break;
                default:
                    // Mifare keys and undefined technologies end here, so a Mifare key sharing 3
                    // bytes with an EM reading is rejected.
                    throw new InvalidOperationException(string.Format("EM čip 0x{0} byl sice nalezen, ale s neočekávanou technologií {1}!", BitConverter.ToString(searched), pk.keytechid));
            }
        }

        /// <summary>
        /// Checks a key found by the last 4 EM bytes. Only a stored EM key can disagree, in its
        /// first byte. MIVEZO and MIVEZO-EM keys carry no more data and are accepted.
        /// </summary>
        private static void CheckFullEMKeyFoundByMIVEZO(personkey pk, byte[] obj)
        {
            // Called straight after the MIVEZO lookup, so a null result simply means no MIVEZO
            // match.
            if (pk == null) return;

            switch (pk.keytechid)
            {
                case KeyTechId.FullEM:
                    // Compares all 5 bytes. The last 4 already matched, so only the first byte can
                    // differ here.
                    if (!pk.fullemcode.SequenceEqual(obj)) throw new InvalidOperationException("EM čip 0x" + BitConverter.ToString(obj) + " byl sice nalezen podle posledních 4 bajtů, ale první bajt neodpovídá nalezenému čipu " + pk.RFIDDataAsNormalString + "(" + pk.RFIDDataAsMIVEZOString + ") uživatele " + pk.person?.lastnamefirstname + "!");
                    break;
                case KeyTechId.MIVEZO:
                case KeyTechId.VISEM:
                    break;
                default:
                    // Wiegand26 and Mifare keys end here. A Mifare key whose derived MIVEZO code
                    // equals the EM's last 4 bytes is therefore an error, not a match.
                    throw new InvalidOperationException(string.Format("EM čip 0x{0} byl sice nalezen, ale s neočekávanou technologií {1}!", BitConverter.ToString(obj), pk.keytechid));
            }
        }

        /// <summary>
        /// Checks a key found by the last 3 Mifare bytes. A stored Mifare key must equal the whole
        /// reading. A MIVEZO key must equal the MIVEZO code derived from the reading.
        /// </summary>
        private static void CheckMifareKeyFoundByWiegand26(byte[] obj, personkey pk)
        {

            // A null hit is accepted, matching the other Check methods.
            if (pk == null) return;

            switch (pk.keytechid)
            {
                case KeyTechId.Wiegand26:
                    break;
                case KeyTechId.Mifare:
                    // A stored Mifare key must equal the reading byte for byte, so a UID of a
                    // different length or with different leading bytes is rejected.
                    if (!pk.fullmifarecode.SequenceEqual(obj)) throw new InvalidOperationException("Mifare čip 0x" + BitConverter.ToString(obj) + " byl sice nalezen podle posledních 3 bajtů, ale první bajty neodpovídají nalezenému čipu " + pk.RFIDDataAsNormalString + "(" + pk.RFIDDataAsMIVEZOString + ") uživatele " + pk.person?.lastnamefirstname + "!");
                    break;
                case KeyTechId.MIVEZO:
                    // Rederives the MIVEZO code from the reading and compares it with the stored
                    // one, since a MIVEZO key has no raw Mifare bytes.
                    if (!pk.viscode.SequenceEqual(CsbehereDbContext.GetMIVEZOCodeFromMifare(obj))) throw new InvalidOperationException("Mifare čip 0x" + BitConverter.ToString(obj) + " byl sice nalezen podle posledních 3 bajtů, ale první bajt neodpovídá nalezenému čipu " + pk.RFIDDataAsNormalString + "(" + pk.RFIDDataAsMIVEZOString + ") uživatele " + pk.person?.lastnamefirstname + "!");
                    break;
                default:
                    // EM and MIVEZO-EM keys sharing the reading's last 3 bytes end here and are
                    // rejected.
                    throw new InvalidOperationException(string.Format("Mifare čip 0x{0} byl sice nalezen, ale s neočekávanou technologií {1}!", BitConverter.ToString(obj), pk.keytechid));
            }
        }

        /// <summary>
        /// Checks a key found by the Mifare-derived MIVEZO code. A stored Mifare key must equal the
        /// full reading. Any technology other than MIVEZO or Mifare is rejected.
        /// </summary>
        private static void CheckMifareKeyFoundByMIVEZO(byte[] obj, personkey pk)
        {
            // A null hit is accepted, so the caller can go on to the Wiegand26 lookup.
            if (pk == null) return;

            switch (pk.keytechid)
            {
                // A MIVEZO key already matched on the full derived code, so nothing more is
                // compared.
                case KeyTechId.MIVEZO:
                    break;
                case KeyTechId.Mifare:
                    if (!pk.fullmifarecode.SequenceEqual(obj)) throw new InvalidOperationException("Mifare čip 0x" + BitConverter.ToString(obj) + " byl sice nalezen podle posledních 4 bajtů, ale první bajty neodpovídají nalezenému čipu " + pk.RFIDDataAsNormalString + "(" + pk.RFIDDataAsMIVEZOString + ") uživatele " + pk.person?.lastnamefirstname + "!");
                    break;
                default:
                    // EM, MIVEZO-EM and Wiegand26 keys whose viscode equals the derived Mifare
                    // code are rejected here.
                    throw new InvalidOperationException(string.Format("Mifare čip 0x{0} byl sice nalezen, ale s neočekávanou technologií {1}!", BitConverter.ToString(obj), pk.keytechid));
            }
        }

        /// <summary>
        /// Checks a hit for a 4-byte MIVEZO reading. Wiegand26-only keys pass, keys of the other
        /// four technologies must have a viscode equal to the whole reading, and anything else
        /// throws.
        /// </summary>
        private static void CheckMIVEZOKeyFoundByWiegand26(byte[] obj, personkey pk)
        {
            if (pk == null) return;

            switch (pk.keytechid)
            {
                case KeyTechId.Wiegand26:
                    break;
                case KeyTechId.FullEM:
                case KeyTechId.Mifare:
                case KeyTechId.MIVEZO:
                case KeyTechId.VISEM:
                    // The number in brackets is the MIVEZO code read as a big-endian unsigned
                    // integer, the same as in RFIDDataAsMIVEZOString.
                    if (!pk.viscode.SequenceEqual(obj)) throw new InvalidOperationException(String.Format("MIVEZO čip 0x{0}({1}) byl sice nalezen podle posledních 3 bajtů, ale první bajt neodpovídá nalezenému čipu {2}({3}) uživatele {4}!", BitConverter.ToString(obj), BitConverter.ToUInt32(obj.Reverse().ToArray(), 0), pk.RFIDDataAsNormalString, pk.RFIDDataAsMIVEZOString, pk.person?.lastnamefirstname));
                    break;
                default:
                    throw new InvalidOperationException(string.Format("MIVEZO čip 0x{0}({1}) byl sice nalezen, ale s neočekávanou technologií {2}!", BitConverter.ToString(obj), BitConverter.ToUInt32(obj.Reverse().ToArray(), 0), pk.keytechid));
            }
        }

        /// <summary>
        /// A MIVEZO-EM reading equals the MIVEZO code exactly, so any matching EM, MIVEZO or MIVEZO-EM key is
        /// accepted without further comparison.
        /// </summary>
        private static void CheckVISEMKeyFoundByMIVEZO(byte[] obj, personkey pk)
        {
            // A null hit is accepted, and the caller may go on to the Wiegand26 lookup.
            if (pk == null) return;

            switch (pk.keytechid)
            {
                case KeyTechId.FullEM:
                case KeyTechId.MIVEZO:
                case KeyTechId.VISEM:
                    break;
                default:
                    // Wiegand26 and Mifare keys end here, although the MIVEZO lookup could only
                    // have matched them by viscode.
                    throw new InvalidOperationException(string.Format("MIVEZO-EM čip 0x{0}({1}) byl sice nalezen, ale s neočekávanou technologií {2}!", BitConverter.ToString(obj), BitConverter.ToUInt32(obj.Reverse().ToArray(), 0), pk.keytechid));
            }
        }

        /// <summary>
        /// Checks a hit for a MIVEZO-EM reading found by its last 3 bytes. Wiegand26-only keys
        /// pass. EM, MIVEZO and MIVEZO-EM keys must have a viscode equal to all 4 bytes of the
        /// reading.
        /// </summary>
        private static void CheckVISEMKeyFoundByWiegand26(byte[] obj, personkey pk)
        {
            if (pk == null) return;

            switch (pk.keytechid)
            {
                case KeyTechId.Wiegand26:
                    break;
                case KeyTechId.FullEM:
                case KeyTechId.MIVEZO:
                case KeyTechId.VISEM:
                    // Only the first byte can differ here, since the last 3 already matched
                    // through the Wiegand26 lookup.
                    if (!pk.viscode.SequenceEqual(obj)) throw new InvalidOperationException(String.Format("MIVEZO-EM čip 0x{0}({1}) byl sice nalezen podle posledních 3 bajtů, ale první bajt neodpovídá nalezenému čipu {2}({3}) uživatele {4}!",
                                BitConverter.ToString(obj), BitConverter.ToUInt32(obj.Reverse().ToArray(), 0), pk.RFIDDataAsNormalString, pk.RFIDDataAsMIVEZOString, pk.person?.lastnamefirstname));
                    break;
                default:
                    // Mifare keys sharing the last 3 bytes end here and are rejected.
                    throw new InvalidOperationException(string.Format("MIVEZO-EM čip 0x{0}({1}) byl sice nalezen, ale s neočekávanou technologií {2}!", BitConverter.ToString(obj), BitConverter.ToUInt32(obj.Reverse().ToArray(), 0), pk.keytechid));
            }
        }

        /// <summary>
        /// Holds only attributes for the name property. DataAnnotations reads it through the
        /// MetadataType attribute on personkey.
        /// </summary>
        internal sealed class personkeyMetadata
        {
            [Required]
            [Display(Name = "Název klíče")]
            public string name;

            /// <summary>
            /// The private constructor keeps the class from being instantiated, since it is used
            /// only as an attribute carrier.
            /// </summary>
            private personkeyMetadata()
            {
            }
        }

        /// <summary>
        /// Stores a 5-byte EM code together with the MIVEZO (last 4) and Wiegand26 (last 3) codes
        /// derived from it, so all three lookups can find this key.
        /// </summary>
        public void SetFullEM(byte[] data)
        {
            // Rejects anything but 5 bytes before changing any field, so a bad reading leaves the
            // key untouched.
            if (data.Length != 5) throw new ArgumentException("data");
            keytechid = KeyTechId.FullEM;
            fullemcode = data;
            // For example, 01-02-03-04-05 gives viscode 02-03-04-05 and wiegand26code 03-04-05.
            viscode = data.Skip(1).ToArray();
            wiegand26code = data.Skip(2).ToArray();
        }

        /// <summary>
        /// The MIVEZO code comes from CsbehereDbContext.GetMIVEZOCodeFromMifare, and the Wiegand26 code
        /// from the last 3 bytes. The data must therefore have at least 3 bytes.
        /// </summary>
        public void SetMifare(byte[] data)
        {
            // The code is derived before any field is set.
            byte[] tocheck = CsbehereDbContext.GetMIVEZOCodeFromMifare(data).ToArray();
            keytechid = KeyTechId.Mifare;
            fullmifarecode = data;
            viscode = tocheck;
            // For example, a 4-byte UID A1-B2-C3-D4 gives wiegand26code B2-C3-D4.
            wiegand26code = data.Skip(data.Length - 3).ToArray();
        }

        /// <summary>
        /// Sets only the MIVEZO code. Any Wiegand26, EM or Mifare codes already stored are left as
        /// they were.
        /// </summary>
        public void SetMIVEZO(byte[] data)
        {
            // Only a 4-byte code is accepted, which matches the length FindPersonKey requires for
            // MIVEZO readings.
            if (data.Length != 4) throw new ArgumentException("data");

            keytechid = KeyTechId.MIVEZO;
            viscode = data;
        }

        /// <summary>
        /// Stores a 4-byte MIVEZO-EM reading as the MIVEZO code and its last 3 bytes as the
        /// Wiegand26 code. EM or Mifare codes already stored are left as they were.
        /// </summary>
        public void SetVISEM(byte[] data)
        {
            // Checked before any field changes, so a bad length leaves the key unchanged.
            if (data.Length != 4) throw new ArgumentException("data");

            keytechid = KeyTechId.VISEM;
            viscode = data;
            // For example, 12-34-56-78 stores wiegand26code 34-56-78, which FindPersonKey's
            // Wiegand26 lookup for MIVEZO-EM readings can match.
            wiegand26code = data.Skip(1).ToArray();
        }

        /// <summary>
        /// Sends the bytes to the Set method for the given technology, and each Set method applies
        /// its own length rule.
        /// </summary>
        public void SetData(KeyTechId personKeyTechId, byte[] personKeyBytes)
        {
            switch (personKeyTechId)
            {
                case KeyTechId.FullEM:
                    SetFullEM(personKeyBytes);
                    break;
                case KeyTechId.Mifare:
                    SetMifare(personKeyBytes);
                    break;
                case KeyTechId.MIVEZO:
                    SetMIVEZO(personKeyBytes);
                    break;
                case KeyTechId.VISEM:
                    SetVISEM(personKeyBytes);
                    break;
                // Wiegand26 is among the technologies that end here, so this method cannot create
                // a Wiegand26-only key.
                default:
                    throw new ArgumentException(string.Format("Unsupported key technology {0} for set", personKeyTechId), "personKeyTechId");
            }
        }

        /// <summary>
        /// Upgrades a key stored as Wiegand26 or MIVEZO to a richer format once the same chip is read
        /// again, but only if the stored bytes agree with the new reading. Keys stored in any other
        /// format are left unchanged.
        /// </summary>
        public void PreciseInfos(KeyTechId personKeyTechId, byte[] personKeyBytes)
        {
            // Branches on the stored technology. A stored FullEM, Mifare or MIVEZO-EM key matches
            // no case and is never changed.
            switch (keytechid)
            {
                case KeyTechId.Wiegand26:
                    // A Wiegand26 reading matches no case here and changes nothing.
                    switch (personKeyTechId)
                    {
                        case KeyTechId.FullEM:
                            // The length is checked before comparing, so a short reading fails as
                            // an argument error and not as a mismatch.
                            if (personKeyBytes.Length != 5) throw new ArgumentException("personKeyBytes");
                            // The stored 3 bytes must equal EM bytes 2 to 4. For example, a stored
                            // 22-33-44 accepts 0A-11-22-33-44.
                            if (!wiegand26code.SequenceEqual(personKeyBytes.Skip(2))) throw new InvalidOperationException("cannot precise by EM - wiegand26 bytes do not match!");
                            SetFullEM(personKeyBytes);
                            break;
                        case KeyTechId.VISEM:
                            if (personKeyBytes.Length != 4) throw new ArgumentException("personKeyBytes");
                            // The last 3 of the 4 MIVEZO-EM bytes must equal the stored code.
                            if (!wiegand26code.SequenceEqual(personKeyBytes.Skip(1))) throw new InvalidOperationException("cannot precise by MIVEZO EM - wiegand26 bytes do not match!");
                            SetVISEM(personKeyBytes);
                            break;
                        case KeyTechId.Mifare:
                            // Compares the stored code with the last 3 UID bytes, the same bytes
                            // SetMifare will store.
                            if (!wiegand26code.SequenceEqual(personKeyBytes.Skip(personKeyBytes.Length - 3))) throw new InvalidOperationException("cannot precise by Mifare - wiegand26 bytes do not match!");
                            // After this call, keytechid is Mifare, so a later PreciseInfos call
                            // on this key does nothing.
                            SetMifare(personKeyBytes);
                            break;
                        // A Wiegand26 key and a MIVEZO reading share no comparable bytes, so this
                        // combination is refused.
                        case KeyTechId.MIVEZO: throw new InvalidOperationException("wiegand26 and mivezo have been paired and are now attempting to precise?! WTF?!");

                    }
                    break;
                case KeyTechId.MIVEZO:
                    switch (personKeyTechId)
                    {
                        case KeyTechId.FullEM:
                            // Length is checked before the 4-byte comparison, which assumes a
                            // 5-byte EM reading.
                            if (personKeyBytes.Length != 5) throw new ArgumentException("personKeyBytes");
                            // A stored MIVEZO code must equal the last 4 bytes of the EM reading.
                            if (!viscode.SequenceEqual(personKeyBytes.Skip(1))) throw new InvalidOperationException("cannot precise by EM - mivezo bytes do not match!");
                            SetFullEM(personKeyBytes);
                            break;
                        case KeyTechId.VISEM:
                            if (personKeyBytes.Length != 4) throw new ArgumentException("personKeyBytes");
                            // A MIVEZO-EM reading is the MIVEZO code itself, so all 4 bytes must
                            // be equal.
                            if (!viscode.SequenceEqual(personKeyBytes)) throw new InvalidOperationException("cannot precise by MIVEZO EM - bytes do not match!");
                            // Also stores the Wiegand26 code, which a MIVEZO key lacked, so
                            // Wiegand26 lookups can find the key afterwards.
                            SetVISEM(personKeyBytes);
                            break;
                        case KeyTechId.Mifare:
                             // The same derivation as SetMifare, so the comparison and the value
                             // stored afterwards agree.
                             byte[] mifareviscode = CsbehereDbContext.GetMIVEZOCodeFromMifare(personKeyBytes).ToArray();
                             if (!this.viscode.SequenceEqual(mifareviscode)) throw new InvalidOperationException("cannot precise by Mifare - mivezo bytes do not match!");
                             SetMifare(personKeyBytes);
                             break;
                        case KeyTechId.MIVEZO:
                            //do nothing. no precision from mivezo to mivezo
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the full stored code in hex, like 0x0A-11-22-33-44. A plain MIVEZO key has only its
        /// decimal form.
        /// </summary>
        public string RFIDDataAsNormalString
        { get
            {
                switch(keytechid)
                {
                    // A Wiegand26-only key shows its 3 bytes, for example 0x22-33-44.
                    case KeyTechId.Wiegand26:
                        return "0x" + BitConverter.ToString(wiegand26code);
                    case KeyTechId.FullEM:
                        return "0x" + BitConverter.ToString(fullemcode);
                    case KeyTechId.Mifare:
                        return "0x" + BitConverter.ToString(fullmifarecode);
                    // A MIVEZO-EM key has no separate full code, so its 4-byte viscode is shown in
                    // hex.
                    case KeyTechId.VISEM:
                        return "0x" + BitConverter.ToString(viscode);
                    case KeyTechId.MIVEZO:
                        // This does not loop: RFIDDataAsMIVEZOString answers MIVEZO directly, and sends
                        // only Wiegand26 back here.
                        return RFIDDataAsMIVEZOString;

                }
                // Reached for a keytechid without a case, including undefined enum values.
                throw new InvalidOperationException("Unknown keytechid " + keytechid);
            } 
        }

        /// <summary>
        /// Gives the MIVEZO code as a decimal number, and for Wiegand26-only keys, which have no
        /// MIVEZO code, falls back to the hex form.
        /// </summary>
        public string RFIDDataAsMIVEZOString
        {
            get
            {
                switch(keytechid)
                {
                    case KeyTechId.Wiegand26:
                        // RFIDDataAsNormalString returns hex directly for Wiegand26, so this pair
                        // of calls ends there.
                        return this.RFIDDataAsNormalString;
                    case KeyTechId.FullEM:
                    case KeyTechId.Mifare:
                    case KeyTechId.MIVEZO:
                    case KeyTechId.VISEM:
                        // The MIVEZO code is read as a big-endian number. On little-endian machines,
                        // reversing before BitConverter gives 00-01-02-03 → 66051.
                        return BitConverter.ToUInt32(viscode.Reverse().ToArray(), 0).ToString();
                }
                // Reached for undefined keytechid values.
                throw new InvalidOperationException("Unknown keytechid " + keytechid);
            }
        }

        /// <summary>
        /// Starts every navigation collection empty, not null, so AssignedOn and code that adds
        /// related rows work on a new, unsaved key.
        /// </summary>
        public personkey()
        {
            authentications = new ObservableCollection<authentication>();
            personkeyassignmenthistories = new ObservableCollection<personkeyassignmenthistory>();
            dooropenings = new ObservableCollection<dooropening>();
            signals = new ObservableCollection<signal>();
        }

        public int personkeyid
        {
            get { return _personkeyid; }
            set { SetProperty(ref _personkeyid, value, "personkeyid"); }
        }

        public int? personid
        {
            get { return _personid; }
            set { SetProperty(ref _personid, value, "personid"); }
        }

        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, "name"); }
        }

        public KeyTechId keytechid
        {
            get { return _keytechid; }
            set { SetProperty(ref _keytechid, value, "keytechid"); }
        }

        public int? persondutyid
        {
            get { return _persondutyid; }
            set { SetProperty(ref _persondutyid, value, "persondutyid"); }
        }

        public byte[] wiegand26code
        {
            get { return _wiegand26code; }
            set { SetProperty(ref _wiegand26code, value, "wiegand26code"); }
        }

        public byte[] fullemcode
        {
            get { return _fullemcode; }
            set { SetProperty(ref _fullemcode, value, "fullemcode"); }
        }

        public byte[] fullmifarecode
        {
            get { return _fullmifarecode; }
            set { SetProperty(ref _fullmifarecode, value, "fullmifarecode"); }
        }

        public byte[] viscode
        {
            get { return _viscode; }
            set { SetProperty(ref _viscode, value, "viscode"); }
        }

        public KeyType keytype
        {
            get { return _keytype; }
            set { SetProperty(ref _keytype, value, "keytype"); }
        }

        public virtual person person
        {
            get { return _person; }
            set { SetProperty(ref _person, value, "person"); }
        }

        public virtual ICollection<authentication> authentications
        {
            get { return _authentications; }
            set { SetProperty(ref _authentications, value, "authentications"); }
        }

        public virtual ICollection<personkeyassignmenthistory> personkeyassignmenthistories
        {
            get { return _personkeyassignmenthistories; }
            set { SetProperty(ref _personkeyassignmenthistories, value, "personkeyassignmenthistories"); }
        }

        public virtual wiegand26codes wiegand26codes
        {
            get { return _wiegand26codes; }
            set { SetProperty(ref _wiegand26codes, value, "wiegand26codes"); }
        }

        public virtual ICollection<dooropening> dooropenings
        {
            get { return _dooropenings; }
            set { SetProperty(ref _dooropenings, value, "dooropenings"); }
        }

        public virtual ICollection<signal> signals
        {
            get { return _signals; }
            set { SetProperty(ref _signals, value, "signals"); }
        }

        /// <summary>
        /// Two keys are equal when their personkeyid values match, whatever their codes. The other
        /// key must not be null, since its id is read directly.
        /// </summary>
        public bool KeyEquals(personkey other)
        {
            return personkeyid == other.personkeyid;
        }

        /// <summary>
        /// Returns an expression a query can use to find rows with this key's personkeyid, the same
        /// rule KeyEquals applies in memory.
        /// </summary>
        public Expression<Func<personkey, bool>> GetKeyComparer()
        {
            return other => personkeyid == other.personkeyid;
        }
    }
}
