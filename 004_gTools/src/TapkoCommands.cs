/*
 * Names command mnemonics as enum members; ToString gives each name, and each value is its
 * declaration position from 0.
 */
using System.Xml;      // XmlDocument
using System.Xml.XPath;//For Navigator
using SyroTix;

namespace gTools
{
    public enum TapkoCommands { das, dpg, dr, dsg, dvg, dts, gci, pdg, ids, idg, ods, odg, odt, odr, ofg, ovs, ovg, ogs, oga, ogd, ogg, ocs, ocg, dus, gug, gcg, gtg, gui, oui, tds,
        tes, trs, tri, tdi, tei, trc, tdc, tee, trn, tdn, ten  };
}
