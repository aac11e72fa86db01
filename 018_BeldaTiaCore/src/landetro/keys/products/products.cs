/*
 * Holds licensing constants, one class per product: each pairs a static productid with a flags
 * enum and, in some classes, an edition enum. The classes carry no instance state, since their
 * constructors are empty and every other member is static or a nested type. Flag members are
 * distinct powers of two, so several can be OR-ed into one integer and tested with a bitwise AND.
 * Several classes repeat another's enums value for value, so the same mask can be read through
 * either one.
 */
namespace landetro.keys.products
{
    // -------------------------------------------------------
    // class for meces2014
    // -------------------------------------------------------

    public class meces2014
    {
        /// <summary>
        /// The constructor is the only instance member; data is reached through the type, as in
        /// meces2014.productid or meces2014.flags.evaluation.
        /// </summary>
        public meces2014()
        {
        }

        /// <summary>
        /// A static field rather than a const, so it is read at run time; every class in this file
        /// has its own id, from 73 to 93, with 78, 84 and 90 not used here.
        /// </summary>
        public static int productid = 73;

        /// <summary>
        /// Editions are sequential, not bits: antispam | antivirus is 1 | 2 = 3, the same as
        /// unified, so an edition is a single value compared whole.
        /// </summary>
        public enum edition
        {
            antispam = 1,
            antivirus = 2,
            unified = 3
        };

        /// <summary>
        /// Bit flags: evaluation | freeversion_nfr is 1 | 4 = 5, and (mask &amp; 4) != 0 tests
        /// freeversion_nfr. With no [Flags] attribute, ToString on 5 prints the number, not the
        /// names.
        /// </summary>
        public enum flags
        {
            evaluation = 1,
            partialeval = 2,
            freeversion_nfr = 4,
            /// <summary>
            /// The five aveng_ members take bits 8 through 128; all eight flags together make 255,
            /// which fits in one byte.
            /// </summary>
            aveng_norman = 8,
            aveng_bitdefender = 16,
            aveng_mcafee = 32,
            aveng_kaspersky = 64,
            aveng_vipre = 128
        };
    }

    // -------------------------------------------------------
    // class for lnss112
    // -------------------------------------------------------

    public class lnss112
    {
        public lnss112()
        {
        }

        public static int productid = 74;

        /// <summary>
        /// Editions here start at 0, so a default edition value reads as professional; in the meces
        /// classes 0 names no edition.
        /// </summary>
        public enum edition
        {
            professional = 0,
            consultant = 1,
            enterprise = 2,
            msp = 3
        };

        /// <summary>
        /// Bit 2 is not assigned here; all nine flags together give 1021.
        /// </summary>
        public enum flags
        {
            evaluation = 1,
            reporter = 4,
            evalfull = 8,
            vulnemanagement = 16,
            patchmanagement = 32,
            scanneronly = 64,
            pcisuite = 128,
            /// <summary>
            /// From 256 upward the values no longer fit in a byte, so a mask holding periodkey or
            /// oem needs a wider integer.
            /// </summary>
            periodkey = 256,
            oem = 512
        };
    }

    // -------------------------------------------------------
    // class for mailarch10
    // -------------------------------------------------------

    public class mailarch10
    {
        public mailarch10()
        {
        }

        /// <summary>
        /// This class has no edition enum; the id and the two flags are all it holds.
        /// </summary>
        public static int productid = 75;


        /// <summary>
        /// With two bits, valid masks run from 0 to 3.
        /// </summary>
        public enum flags
        {
            evaluation = 1,
            faaeval = 2
        };
    }

    // -------------------------------------------------------
    // class for meces2014r2
    // -------------------------------------------------------

    public class meces2014r2
    {
        public meces2014r2()
        {
        }

        public static int productid = 76;

        public enum edition
        {
            antispam = 1,
            antivirus = 2,
            unified = 3
        };

        /// <summary>
        /// Values match meces2014 bit for bit; only the member at 8 has a different name, so a
        /// moved mask keeps its bits but bit 8 reads differently.
        /// </summary>
        public enum flags
        {
            evaluation = 1,
            partialeval = 2,
            freeversion_nfr = 4,
            aveng_avira = 8,
            aveng_bitdefender = 16,
            aveng_mcafee = 32,
            aveng_kaspersky = 64,
            aveng_vipre = 128
        };
    }

    // -------------------------------------------------------
    // class for lnss113
    // -------------------------------------------------------

    public class lnss113
    {
        public lnss113()
        {
        }

        public static int productid = 77;

        public enum edition
        {
            professional = 0,
            consultant = 1,
            enterprise = 2,
            msp = 3
        };

        /// <summary>
        /// Names and values match lnss112 exactly, so a mask decodes the same through either enum.
        /// </summary>
        public enum flags
        {
            evaluation = 1,
            reporter = 4,
            evalfull = 8,
            vulnemanagement = 16,
            patchmanagement = 32,
            scanneronly = 64,
            pcisuite = 128,
            periodkey = 256,
            oem = 512
        };
    }

    // -------------------------------------------------------
    // class for wmon9
    // -------------------------------------------------------

    public class wmon9
    {
        public wmon9()
        {
        }

        public static int productid = 79;

        /// <summary>
        /// Bits 64 and 128 are unused and reporter jumps to 256, so the full mask is 63 + 256 =
        /// 319.
        /// </summary>
        public enum flags
        {
            evaluation = 1,
            webfiltering = 2,
            websecurity = 4,
            aveng_bitdefender = 8,
            aveng_norman = 16,
            aveng_kaspersky = 32,
            reporter = 256
        };
    }

    // -------------------------------------------------------
    // class for wmon9_net
    // -------------------------------------------------------

    public class wmon9_net
    {
        public wmon9_net()
        {
        }

        /// <summary>
        /// Flags match wmon9 exactly; only this id tells the two apart.
        /// </summary>
        public static int productid = 80;

        public enum flags
        {
            evaluation = 1,
            webfiltering = 2,
            websecurity = 4,
            aveng_bitdefender = 8,
            aveng_norman = 16,
            aveng_kaspersky = 32,
            reporter = 256
        };
    }

    // -------------------------------------------------------
    // class for mailarch11
    // -------------------------------------------------------

    public class mailarch11
    {
        public mailarch11()
        {
        }

        /// <summary>
        /// Repeats the two mailarch10 flags under id 81.
        /// </summary>
        public static int productid = 81;


        public enum flags
        {
            evaluation = 1,
            faaeval = 2
        };
    }

    // -------------------------------------------------------
    // class for meces2015
    // -------------------------------------------------------

    public class meces2015
    {
        public meces2015()
        {
        }

        public static int productid = 82;

        public enum edition
        {
            antispam = 1,
            antivirus = 2,
            unified = 3
        };

        /// <summary>
        /// Identical to the meces2014r2 flags, bit for bit and name for name.
        /// </summary>
        public enum flags
        {
            evaluation = 1,
            partialeval = 2,
            freeversion_nfr = 4,
            aveng_avira = 8,
            aveng_bitdefender = 16,
            aveng_mcafee = 32,
            aveng_kaspersky = 64,
            aveng_vipre = 128
        };
    }

    // -------------------------------------------------------
    // class for lnss114
    // -------------------------------------------------------

    public class lnss114
    {
        public lnss114()
        {
        }

        public static int productid = 83;

        public enum edition
        {
            professional = 0,
            consultant = 1,
            enterprise = 2,
            msp = 3
        };

        /// <summary>
        /// Same nine flags as lnss113, again leaving bit 2 free.
        /// </summary>
        public enum flags
        {
            evaluation = 1,
            reporter = 4,
            evalfull = 8,
            vulnemanagement = 16,
            patchmanagement = 32,
            scanneronly = 64,
            pcisuite = 128,
            periodkey = 256,
            oem = 512
        };
    }

    // -------------------------------------------------------
    // class for meces2016
    // -------------------------------------------------------

    public class meces2016
    {
        public meces2016()
        {
        }

        public static int productid = 85;

        public enum edition
        {
            antispam = 1,
            antivirus = 2,
            unified = 3
        };

        /// <summary>
        /// Same flag table as meces2015, ending at 128.
        /// </summary>
        public enum flags
        {
            evaluation = 1,
            partialeval = 2,
            freeversion_nfr = 4,
            aveng_avira = 8,
            aveng_bitdefender = 16,
            aveng_mcafee = 32,
            aveng_kaspersky = 64,
            aveng_vipre = 128
        };
    }

    // -------------------------------------------------------
    // class for wmon10
    // -------------------------------------------------------

    public class wmon10
    {
        public wmon10()
        {
        }

        public static int productid = 86;

        /// <summary>
        /// Same seven flags as wmon9, with 64 and 128 still free.
        /// </summary>
        public enum flags
        {
            evaluation = 1,
            webfiltering = 2,
            websecurity = 4,
            aveng_bitdefender = 8,
            aveng_norman = 16,
            aveng_kaspersky = 32,
            reporter = 256
        };
    }

    // -------------------------------------------------------
    // class for wmon10_net
    // -------------------------------------------------------

    public class wmon10_net
    {
        public wmon10_net()
        {
        }

        public static int productid = 87;

        /// <summary>
        /// Matches wmon10; only the id, 87, differs.
        /// </summary>
        public enum flags
        {
            evaluation = 1,
            webfiltering = 2,
            websecurity = 4,
            aveng_bitdefender = 8,
            aveng_norman = 16,
            aveng_kaspersky = 32,
            reporter = 256
        };
    }

    // -------------------------------------------------------
    // class for mailarch12
    // -------------------------------------------------------

    public class mailarch12
    {
        public mailarch12()
        {
        }

        public static int productid = 88;


        /// <summary>
        /// Same two bits as the earlier mailarch classes.
        /// </summary>
        public enum flags
        {
            evaluation = 1,
            faaeval = 2
        };
    }

    // -------------------------------------------------------
    // class for lnss12
    // -------------------------------------------------------

    public class lnss12
    {
        public lnss12()
        {
        }

        public static int productid = 89;

        public enum edition
        {
            professional = 0,
            consultant = 1,
            enterprise = 2,
            msp = 3
        };

        /// <summary>
        /// Same lnss flag table; a mask with evaluation and reporter is 1 | 4 = 5.
        /// </summary>
        public enum flags
        {
            evaluation = 1,
            reporter = 4,
            evalfull = 8,
            vulnemanagement = 16,
            patchmanagement = 32,
            scanneronly = 64,
            pcisuite = 128,
            periodkey = 256,
            oem = 512
        };
    }
}

namespace landetro.keys
{
    // -------------------------------------------------------
    // class for meces21
    // -------------------------------------------------------

    public class meces21
    {
        /// <summary>
        /// These classes sit in the parent namespace instead of landetro.keys.products, so callers
        /// must use a different namespace for them.
        /// </summary>
        public meces21()
        {
        }

        /// <summary>
        /// Id 91; numbering continues across the namespace change, so ids stay distinct between
        /// both namespaces.
        /// </summary>
        public static int productid = 91;

        public enum edition
        {
            antispam = 1,
            antivirus = 2,
            unified = 3
        };

        /// <summary>
        /// Bits 32 and 128 carry different names from meces2016 while the values stay 1 to 128, so
        /// the full mask is still 255.
        /// </summary>
        public enum flags
        {
            evaluation = 1,
            partialeval = 2,
            freeversion_nfr = 4,
            aveng_avira = 8,
            aveng_bitdefender = 16,
            aveng_cyren = 32,
            aveng_kaspersky = 64,
            aveng_sophos = 128
        };
    }

    // -------------------------------------------------------
    // class for wmon11
    // -------------------------------------------------------

    public class wmon11
    {
        public wmon11()
        {
        }

        public static int productid = 92;

        /// <summary>
        /// Same flag table as wmon10 and wmon10_net.
        /// </summary>
        public enum flags
        {
            evaluation = 1,
            webfiltering = 2,
            websecurity = 4,
            aveng_bitdefender = 8,
            aveng_norman = 16,
            aveng_kaspersky = 32,
            reporter = 256
        };
    }

    // -------------------------------------------------------
    // class for wmon11_net
    // -------------------------------------------------------

    public class wmon11_net
    {
        public wmon11_net()
        {
        }

        /// <summary>
        /// Id 93 is the highest in this file.
        /// </summary>
        public static int productid = 93;

        public enum flags
        {
            evaluation = 1,
            webfiltering = 2,
            websecurity = 4,
            aveng_bitdefender = 8,
            aveng_norman = 16,
            aveng_kaspersky = 32,
            reporter = 256
        };
    }
}
