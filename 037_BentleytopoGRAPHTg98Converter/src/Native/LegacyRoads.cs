using System;
using System.Runtime.InteropServices;

namespace Bentley.topoGRAPH.Tg98Converter
{
    // Legacy engine road documents (horizontal and vertical alignments, sections) as the glue
    // reads them.

    /// <summary>Legacy horizontal alignment (stakeout) document.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgEstaqDoc
    {
        public CTgMetaDocDado Meta;
        public double Intervalo;
        public CTgVerticeHorizontalArray* Vertices;
        public CTgCurvaHorizontalArray* Curvas;

        /// <summary>Stake interval.</summary>
        public double GetIntervalo() { return Intervalo; }
        /// <summary>Curves.</summary>
        public CTgCurvaHorizontalArray* GetCurvas() { return Curvas; }
        /// <summary>Vertices.</summary>
        public CTgVerticeHorizontalArray* GetVertices() { return Vertices; }
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgVerticeHorizontalArray
    {
        public int G_Quantidade;
        public CTgVerticeHorizontal** Itens;

        public CTgVerticeHorizontal* SelectAt(int index) { return (index >= 0 && index < G_Quantidade) ? Itens[index] : null; }
    }

    /// <summary>Horizontal vertex (PI) of a legacy alignment.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgVerticeHorizontal
    {
        public CTgElemento Elemento;
        public int Tipo;
        public double X, Y;
        public double Raio, Tangente, Exsecante, Grau, Comprimento;
        public CTgMetaAngulo AngCentral, AngCentral2;
        public double Raio1, Raio2, Tangente2, DeltaR, Comprimento2, A1, A2;

        public int GetTipo() { return Tipo; }
        public double GetRaio() { return Raio; }
        public double GetTangente() { return Tangente; }
        public double GetExsecante() { return Exsecante; }
        public double GetGrau() { return Grau; }
        public double GetComprimento() { return Comprimento; }
        public CTgMetaAngulo* GetAngCentral() { fixed (CTgMetaAngulo* a = &AngCentral) return a; }
        public CTgMetaAngulo* GetAngCentral2() { fixed (CTgMetaAngulo* a = &AngCentral2) return a; }
        public double GetRaio1() { return Raio1; }
        public double GetRaio2() { return Raio2; }
        public double GetTangente2() { return Tangente2; }
        public double GetDeltaR() { return DeltaR; }
        public double GetComprimento2() { return Comprimento2; }
        public double GetA1() { return A1; }
        public double GetA2() { return A2; }
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgCurvaHorizontalArray
    {
        public int G_Quantidade;
        public CTgCurvaHorizontal** Itens;

        public CTgCurvaHorizontal* SelectAt(int index) { return (index >= 0 && index < G_Quantidade) ? Itens[index] : null; }
    }

    /// <summary>Horizontal curve (element between vertices) of a legacy alignment.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CTgCurvaHorizontal
    {
        public int Tipo;
        public double X, Y, Raio, Comprimento, EstacaInicial, AzimEntrada, AzimSaida, Fim;

        public int GetTipo() { return Tipo; }
        public double GetX() { return X; }
        public double GetY() { return Y; }
        public double GetRaio() { return Raio; }
        public double GetComprimento() { return Comprimento; }
        public double GetFim() { return Fim; }
        public double GetAzimEntrada() { return AzimEntrada; }
        public double GetAzimSaida() { return AzimSaida; }
        public double GetEstacaInicial() { return EstacaInicial; }
    }

    /// <summary>Legacy vertical alignment (grade) document.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgGradeDoc
    {
        public CTgMetaDocDado Meta;
        public LegacyCharBuffer ArquivoH;
        public CTgVerticeVerticalArray* Vertices;
        public CTgCurvaVerticalArray* Curvas;
        public CTgSuperElevLargArray* EstaqueSupLdGrande;
        public CTgSuperElevLargArray* EstaqueSupRdGrande;
        public CTgSuperElevLargArray* EstaqueSupLdPequena;
        public CTgSuperElevLargArray* EstaqueSupRdPequena;
        public int Arredondado;

        /// <summary>Rounds the grade's values as the legacy program does before reading them.</summary>
        public void ArredondaGreide()
        {
            if (Curvas == null || Arredondado != 0)
                return;
            for (int i = 0; i < Curvas->Count; i++)
            {
                CTgCurvaVertical* c = Curvas->GetItemPtr(i);
                c->StakAbsI = Math.Round(c->StakAbsI, 4);
                c->AltAbsI = Math.Round(c->AltAbsI, 4);
            }
            Arredondado = 1;
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgVerticeVerticalArray
    {
        public int Count;
        public CTgVerticeVertical* Itens;
        public CTgVerticeVertical* GetItemPtr(int index) { return (index >= 0 && index < Count) ? Itens + index : null; }
    }

    /// <summary>Vertical vertex (PIV) of a legacy grade.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CTgVerticeVertical
    {
        public short Tipo;
        public double Estaca, Cota, K, Length, RadVert, L1, L2;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgCurvaVerticalArray
    {
        public int Count;
        public CTgCurvaVertical* Itens;
        public CTgCurvaVertical* GetItemPtr(int index) { return (index >= 0 && index < Count) ? Itens + index : null; }
    }

    /// <summary>Vertical curve of a legacy grade.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CTgCurvaVertical
    {
        public int Tipo;
        public double StakAbsI, AltAbsI, GrAbs, GrAbsF, TVert, RadVertCurvVert, Exterior, Length;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgSuperElevLargArray
    {
        public int Count;
        public CTgSuperElevLarg* Itens;
        public CTgSuperElevLarg* GetItemPtr(int index) { return (index >= 0 && index < Count) ? Itens + index : null; }
    }

    /// <summary>Superelevation / widening entry: the stake as text and both values.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgSuperElevLarg
    {
        public char* Estaq;
        public double ValorSE;
        public double ValorAMS;
    }

    /// <summary>Legacy cross-sections document.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgSecoesDoc
    {
        public CTgMetaDocDado Meta;
        public LegacyCharBuffer ArquivoH;
        public LegacyCharBuffer ArquivoV;
        public CTgMedicaoArray* Medicoes;
        public CTgCamadaVegetalArray* CamadasVegetais;
        public CObArray* Secoes;

        public char* GetHFile() { return ArquivoH.To_string(); }
        public char* GetVFile() { return ArquivoV.To_string(); }
        public CTgMedicaoArray* GetMat() { return Medicoes; }
        public CTgCamadaVegetalArray* GetMatCamVeg() { return CamadasVegetais; }
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgMedicaoArray
    {
        public int Count;
        public CTgMedicao* Itens;
        public int GetSize() { return Count; }
        public CTgMedicao* SelectAt(int index) { return (index >= 0 && index < Count) ? Itens + index : null; }
    }

    /// <summary>Survey (measurement) of a legacy sections document.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgMedicao
    {
        public int Num;
        public LegacyCharBuffer Cao;
        public LegacyDate Data;

        public int GetNum() { return Num; }
        public char* GetCao() { return Cao.To_string(); }
        public LegacyDate* GetData() { fixed (LegacyDate* d = &Data) return d; }
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgCamadaVegetalArray
    {
        public int Count;
        public CTgCamadaVegetal* Itens;
        public int GetSize() { return Count; }
        public CTgCamadaVegetal* SelectAt(int index) { return (index >= 0 && index < Count) ? Itens + index : null; }
    }

    /// <summary>Vegetal layer range of a legacy sections document.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgCamadaVegetal
    {
        public char* EstacaInicial;
        public char* EstacaFinal;
        public double Espessura;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgPontoSecaoArray
    {
        public int Count;
        public int CodeDisegno;
        public CTgPontoSecao** Itens;
        public int GetSize() { return Count; }
        public int GetCodeDisegno() { return CodeDisegno; }
        public CTgPontoSecao* SelectAt(int index) { return (index >= 0 && index < Count) ? Itens[index] : null; }
    }

    /// <summary>Point of a legacy cross-section.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgPontoSecao
    {
        public CTgElemento Elemento;
        public double Dist;
        public double Cota;

        public new TgTypeElement GetType() { return (TgTypeElement)Elemento.Tipo; }
        public char* GetName() { return Elemento.Nome.To_string(); }
        public char* GetDescr() { return Elemento.Descr.To_string(); }
        public double GetDist() { return Dist; }
        public double GetCota() { return Cota; }
    }

    /// <summary>Project point of a legacy cross-section.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CTgPontoSecaoProjeto
    {
        public CTgPontoSecao Ponto;
        public int IsRef;
        public int GetIsRef() { return IsRef; }
    }

    /// <summary>Cross section of a legacy sections document: its stake and its point groups.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgSecao
    {
        public double Estaca;
        public int NumGrupos;
        public CTgPontoSecaoArray** Grupos;
    }

    /// <summary>Legacy coordinates document (.pnt, .geo): its points.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CTgCoordenadasDoc
    {
        public CTgMetaDocDado Meta;
        public CTgListaPontos* Pontos;
    }
}
