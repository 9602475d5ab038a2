using System.Runtime.InteropServices;

namespace Bentley.topoGRAPH.Tg98Converter
{
    // Legacy engine drawing documents as the glue reads them. Every graphic object has the
    // CTgObjetoGrafico layout; the typed structs below are the engine's names for its kinds.

    /// <summary>Legacy drawing document: three views (plan, profile, cross sections).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgDesenhoDoc
    {
        public CTgMetaDocDado Meta;
        public double EscalaPerfilH, EscalaPerfilV, EscalaSecoesH, EscalaSecoesV;
        public NativeStyleCursor Estilos;
        public CTgListaObjetosGraficos* VistaPlanta;
        public CTgListaObjetosGraficos* VistaPerfil;
        public CTgListaObjetosGraficos* VistaSecoes;
        public CTgListaPontos* Pontos;
        public CTgListaCamadas* Camadas;
    }

    /// <summary>Style list of a drawing, walked with a cursor.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct NativeStyleCursor
    {
        public int Count;
        public CTgEstilo** Itens;
        public int Cursor;
    }

    /// <summary>Legacy style: the style's id (GUID text) is at byte offset 24.</summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct CTgEstilo
    {
        [FieldOffset(0)] public int Tipo;
        [FieldOffset(8)] public LegacyCharBuffer Nome;
        [FieldOffset(16)] public int Cor;
        [FieldOffset(24)] public LegacyCharBuffer Id;
    }

    /// <summary>Line attributes of a legacy object.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CTgAtrLinha
    {
        public int Cor;
        public int Espessura;
        public int Tipo;
    }

    /// <summary>Graphic object list of a view or of a block, walked with a cursor.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgListaObjetosGraficos
    {
        public int Count;
        public CTgObjetoGrafico** Itens;
        public int Cursor;
    }

    /// <summary>A legacy graphic object of any kind.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgObjetoGrafico
    {
        public int Tipo;
        public int Camada;
        public CTgEstilo* Estilo;
        public CTgAtrLinha AtrLinha;
        public NativePointBuffer Pontos;
        public int Fechado;
        public int TipoCurva;
        public LegacyCharBuffer Texto;
        public int Alinhamento;
        public double Altura;
        public double Angulo;
        public int Borda;
        public NativePointBuffer PontosBorda;
        public CTgListaObjetosGraficos* Filhos;
    }

    [StructLayout(LayoutKind.Sequential)] public struct CTgLabel { public CTgObjetoGrafico Objeto; }
    [StructLayout(LayoutKind.Sequential)] public struct CTgPolilinha { public CTgObjetoGrafico Objeto; }
    [StructLayout(LayoutKind.Sequential)] public struct CTgSpline { public CTgObjetoGrafico Objeto; }
    [StructLayout(LayoutKind.Sequential)] public struct CTgArco { public CTgObjetoGrafico Objeto; }
    [StructLayout(LayoutKind.Sequential)] public struct CTgRetangulo { public CTgObjetoGrafico Objeto; }
    [StructLayout(LayoutKind.Sequential)] public struct CTgBloco { public CTgObjetoGrafico Objeto; }
    [StructLayout(LayoutKind.Sequential)] public struct CTgFolha { public CTgObjetoGrafico Objeto; }
    [StructLayout(LayoutKind.Sequential)] public struct CTgBarranco { public CTgObjetoGrafico Objeto; }
    [StructLayout(LayoutKind.Sequential)] public struct CTgParabola { public CTgObjetoGrafico Objeto; }
    [StructLayout(LayoutKind.Sequential)] public struct CTgClotoide { public CTgObjetoGrafico Objeto; }
    [StructLayout(LayoutKind.Sequential)] public struct CTgTransicao { public CTgObjetoGrafico Objeto; }
    [StructLayout(LayoutKind.Sequential)] public struct CTgAlinhamento { public CTgObjetoGrafico Objeto; }
    [StructLayout(LayoutKind.Sequential)] public struct CTgHachura { public CTgObjetoGrafico Objeto; }

    /// <summary>Legacy table: its grid as points and its cell texts as labels.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgTabela
    {
        public CTgObjetoGrafico Objeto;
    }

    /// <summary>Point of a legacy drawing (name, description, coordinates).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CTgPontoDesenho
    {
        public CTgElemento Elemento;
        public int Vista;
        public int Camada;
        public CTgPonto Ponto;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgListaPontos
    {
        public int Count;
        public CTgPontoDesenho* Itens;
    }

    /// <summary>Layer of a legacy drawing.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CTgCamada
    {
        public LegacyCharBuffer Nome;
        public int Vista;
        public int Numero;
        public int Visivel;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgListaCamadas
    {
        public int Count;
        public CTgCamada* Itens;
    }
}
