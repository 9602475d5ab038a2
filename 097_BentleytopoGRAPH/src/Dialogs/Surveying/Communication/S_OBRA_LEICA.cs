/*
 * Holds five header strings, a date and two int buffer bounds, all as public mutable fields; the
 * second constructor assigns every field from its arguments.
 */
using System;
namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication {
    public class S_OBRA_LEICA {
        public string oszNomeObra = "";
        public string oszOperador = "";
        /// <summary>
        /// Set to local DateTime.Now when the object is created; the full constructor then
        /// overwrites it.
        /// </summary>
        public DateTime data = DateTime.Now;
        public string oszHora = "";
        public string oszEquipamento = "";
        public string oszSerie = "";

        /// <summary>
        /// Both bounds start at -1 unless bufIni and bufFim are passed.
        /// </summary>
        public int bufferIni = -1;
        public int bufferFim = -1;

        public S_OBRA_LEICA() { }

        public S_OBRA_LEICA(string obra, string ope,DateTime date, string hora,string equi,string equiSerie,int bufIni=-1,int bufFim=-1) {
            oszNomeObra = obra; 
            oszOperador = ope; 
            data = date; 
            oszHora = hora; 
            oszEquipamento = equi;
            oszSerie = equiSerie;
            bufferIni = bufIni;
            bufferFim = bufFim;
        }
    }
}
