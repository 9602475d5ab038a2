using System.Runtime.InteropServices;

namespace Bentley.topoGRAPH.Tg98Converter
{
    // Legacy engine documents and elements as the glue reads them. Every element starts with the
    // CTgElemento header, so a pointer to any element may be read as one.

    /// <summary>Element header: name, description and the element's type code.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CTgElemento
    {
        public LegacyCharBuffer Nome;
        public LegacyCharBuffer Descr;
        public int Tipo;
    }

    /// <summary>Type codes of the legacy elements.</summary>
    public enum TgTypeElement
    {
        TgtUndefined = 0,
        TgtPontoSecaoNormal = 1,
        TgtPontoSecaoTerreno = 2
    }

    /// <summary>Placement codes of a legacy vertical vertex.</summary>
    public enum PlacementType : short
    {
        Stakeout = 0,
        Point = 1,
        Circular = 2,
        ParabolaByKValue = 3,
        ParabolaByLength = 4,
        ParabolaByRadius = 5,
        ParabolaBy2LLT = 6,
        ParabolaByLeftRight = 7,
        EndPoint = 8
    }

    /// <summary>Header of every legacy document: file name and the file's kind.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CTgInfoDado
    {
        public LegacyCharBuffer Arquivo;
        public int Tipo;
    }

    /// <summary>Metadata of a legacy document (georeference, scales).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgMetaDocDado
    {
        public CTgInfoDado Info;
        public CTgDatumClass* Datum;
        public double Escala;
        public double FusoCentral;
        public int Hemisferio;
        public int TemPerfil;
        public int TemSecoes;
    }

    /// <summary>Datum list entry of a legacy document.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgDatumClass
    {
        public CDatumOri* Datum;
    }

    /// <summary>Legacy datum with its origin and ellipsoid.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CDatumOri
    {
        public LegacyCharBuffer Nome;
        public double CxtrPtoOrigem;
        public double PrjNortePtoOrigem;
        public double AlturaPtoOrigem;
        public double SemiEixoMaior;
        public double SemiEixoMenor;
        public double Achatamento;
    }

    // ---- field books ----

    /// <summary>Legacy field book document.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgCaderneta
    {
        public CTgMetaDocDado Meta;
        public int TipoAltura;
        public CObArray* Secoes;
    }

    /// <summary>Field book as its metadata reads it (same layout as CTgCaderneta).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgMetaCaderneta
    {
        public CTgMetaDocDado Meta;
        public int TipoAltura;
        public CObArray* Secoes;
    }

    /// <summary>Reading session (station) of a legacy field book.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgSecaoLeitura
    {
        public CTgElemento Elemento;
        public double AlturaInstrumento;
        public CObArray* Pontos;
    }

    /// <summary>Sighted point of a legacy field book.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CTgPontoVisado
    {
        public CTgElemento Elemento;
        public CTgMetaAngulo AngHzDireto;
        public CTgMetaAngulo AngVtDireto;
        public CTgMetaAngulo AngHzInverso;
        public CTgMetaAngulo AngVtInverso;
        public double DistInclinada;
        public double DistHorizontal;
        public int TipoVisada;
        public int AlturaSinal;
    }

    /// <summary>Sighted point of a total station (same layout as CTgPontoVisado).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CTgPontoVisTot
    {
        public CTgPontoVisado Visado;
    }

    // ---- traverses and radial shots ----

    /// <summary>Closure errors of a legacy traverse adjustment.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CTgErroAjuste
    {
        public double LongErroAjusta, TranErroAjusta, ErroCota, ErroAdimen, ErroAjustaX, ErroAjustaY;
        public CTgAngulo ErroAngul;

        public double GetLongErroAjusta() { return LongErroAjusta; }
        public double GetTranErroAjusta() { return TranErroAjusta; }
        public double GetErroCota() { return ErroCota; }
        public double GetErroAdimen() { return ErroAdimen; }
        public double GetErroAjustaX() { return ErroAjustaX; }
        public double GetErroAjustaY() { return ErroAjustaY; }
        public CTgAngulo GetErroAngul() { return ErroAngul; }
    }

    /// <summary>Legacy traverse document.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgPoligonal
    {
        public CTgMetaDocDado Meta;
        public LegacyCharBuffer Caderneta;
        public CTgErroAjuste ErroAjusteFech;
        public CTgAngulo ErroAzimZ;
        public CObArray* Mat;

        public CTgErroAjuste* GetErroAjusteFech() { fixed (CTgErroAjuste* e = &ErroAjusteFech) return e; }
        public CTgAngulo GetErroAzimZ() { return ErroAzimZ; }
        public CObArray* GetMat() { return Mat; }
    }

    /// <summary>Traverse point of a legacy traverse.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CTgPontoPolig
    {
        public CTgElemento Elemento;
        public CTgAngulo AngHz;
        public CTgAngulo Azim;
        public double Dist;
        public CTgPonto Ponto;

        public CTgAngulo GetAngHz() { return AngHz; }
        public CTgAngulo GetAzim() { return Azim; }
        public double GetDist() { return Dist; }
        public CTgPonto GetPonto() { return Ponto; }
    }

    /// <summary>Legacy radial shots document.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgIrradiaDoc
    {
        public CTgMetaDocDado Meta;
        public LegacyCharBuffer Caderneta;
        public CObArray* Pontos;
    }

    /// <summary>Radial shot point of a legacy radial shots document.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgPontoIrrad
    {
        public CTgElemento Elemento;
        public CTgAngulo RazAzim;
        public CTgAngulo AngHz;
        public double Dist, ConvergCalc, FatorEscala, Difaltim;
        public CTgPonto Ponto;

        public CTgAngulo GetRazAzim() { return RazAzim; }
        public CTgAngulo GetAngHz() { return AngHz; }
        public char* GetName() { return Elemento.Nome.To_string(); }
        public char* GetDescr() { return Elemento.Descr.To_string(); }
        public double GetDist() { return Dist; }
        public double GetConvergCalc() { return ConvergCalc; }
        public double GetFatorEscala() { return FatorEscala; }
        public double GetDifaltim() { return Difaltim; }
        public CTgPonto GetPonto() { return Ponto; }
    }
}
