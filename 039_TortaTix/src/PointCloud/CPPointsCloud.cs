using System;
using System.Collections.Generic;
using TortaTix.General;
using SysaNix;
using TortaTix.Point;
using System.IO;
using System.Drawing;
using TortaTix.BasicObjects;
using TortaTix.PointCloud.Contours;

namespace TortaTix.PointCloud
{
    /// <summary>
    /// A surveyed point cloud. Coordinates are stored flat as x,y,z triples relative to
    /// PtTranslation, and per-point colours as r,g,b,a quadruples. Every method that adds or
    /// removes a point must keep both lists in step, three doubles to four bytes, or the colour
    /// lookup by index drifts.
    /// </summary>
    public class CPPointsCloud : CPGeomNameableObject
    {
        /// <summary>
        /// Classe que guarda as referencias ao DTM e o Model
        /// </summary>
        public class DTMReference
        {
            #region Propriedades
            /// <summary>
            /// Get:Retorna o Modelo Rodoviario
            /// Set:Envia um Modelo Rodoviario como argumento
            /// </summary>
            public object Model
            {
                get;
                set;
            }

            /// <summary>
            /// Get:Retorna um DTM
            /// Set:Envia um DTM como argumento
            /// </summary>
            public object DTM
            {
                get;
                set;
            }
            #endregion

            #region Construtor
            /// <summary>
            /// Construtor da Classe DTMReference que não recebe argumentos
            /// </summary>
            public DTMReference()
            {
                Model = null;
                DTM = null;
            }

            /// <summary>
            /// Construtor da Classe DTMReference que recebe como argumento um modelo e um DTM
            /// </summary>
            /// <param name="model"> Modelo a representar </param>
            /// <param name="dtm"> DTM a representar </param>
            public DTMReference(object model, object dtm)
            {
                Model = model;
                DTM = dtm;
            }
            #endregion
        }

        /// <summary>
        /// Delagado que representa o evento de interpolar a altimetria de um ponto na superficie representada pelo DTM
        /// </summary>
        public delegate void InterpolateElevationDelegate(object sender, InterpolateElevationEventArgs e);

        /// <summary>
        /// Argumentos passados para o evento de interpolar a superficie representada pelo DTM
        /// </summary>
        public class InterpolateElevationEventArgs
        {
            public InterpolationType Type
            {
                get;
                protected set;
            }
            public DTMReference DTMReference
            {
                get;
                set;
            }
            public double X
            {
                get;
                set;
            }
            public double Y
            {
                get;
                set;
            }

            public double Z
            {
                get;
                set;
            }

            public bool Success
            {
                get;
                set;
            }

            public InterpolateElevationEventArgs()
            {
                X = double.PositiveInfinity;
                Y = double.PositiveInfinity;
                Z = double.PositiveInfinity;
                Type = InterpolationType.Point;
                Success = false;
            }
            public InterpolateElevationEventArgs(DTMReference dtmRef, double x, double y)
            {
                X = x;
                Y = y;
                DTMReference = dtmRef;
                Type = InterpolationType.Point;
                Z = double.PositiveInfinity;
                Success = false;
            }

        }
        public class InterpolateSideEventArgs : InterpolateElevationEventArgs
        {
            public CPPoint3D StartPoint
            {
                set;
                get;
            }
            public CPPoint3D EndPoint
            {
                get;
                set;
            }

            public List<CPPoint3D> Intersections
            {
                get;
                set;
            }

            public InterpolateSideEventArgs(CPPoint3D startPoint, CPPoint3D endPoint)
            {
                Type = InterpolationType.Side;
                StartPoint = startPoint;
                EndPoint = endPoint;
            }
        }

        public enum    InterpolationType
        {
            None,
            Point,
            Side,
            Contour
        } ;
        #region Campos
        /// <summary>
        /// Campo que guarda o endereço do evento de interpolar a superficie presente no DTM.
        /// </summary>
        public event InterpolateElevationDelegate InterpolateElevationHandler;
        #endregion

        #region Propriedades
        /// <summary>
        /// Get: Retorna uma multilista de doubles que são as coordenadas x,y,z dos pontos do cloud de pontos
        /// Set: Envia uma multilista de doubles como argumento
        /// </summary>
        public SysaNix.CPMultiList<double> PointsOfTheCloud
        {
            get;
            private set;
        }

        /// <summary>
        /// Get:Retorna uma multilista de bytes que são as cores dos pontos do cloud
        /// Set:Envia uma multilista de bytes como argumento
        /// </summary>
        public SysaNix.CPMultiList<byte> PointColors
        {
            get;
            private set;
        }

        /// <summary>
        /// Get:Retorna uma multilista de bytes que são as cores do cloud de cores
        /// Set:Envia uma multilista de bytes como argumento
        /// </summary>
        public SysaNix.CPMultiList<byte> ColorsOfTheCloud
        {
            get;
            set;
        }

        /// <summary>
        /// Get:Retorna o numero de pontos do cloud de pontos
        /// </summary>
        public int Count
        {
            // Three doubles per point, so a list of 30 values gives 10 points.
            get { return PointsOfTheCloud.Count / 3; }
        }

        /// <summary>
        /// Get:Retorna um ponto que são as coordenadas x,y,z dos pontos do cloud de pontos do indice indicado
        /// </summary>
        /// <param name="index">posição do ponto na lista de pontos</param>
        public CPPoint3D this[int index]
        {
            get
            {
                // Stored values are relative to PtTranslation, so the offset is added back here.
                // For example, a stored x of 12.5 with a translation x of 500000 returns 500012.5.
                double x = PointsOfTheCloud[3 * index] + PtTranslation.X;
                double y = PointsOfTheCloud[3 * index + 1] + PtTranslation.Y;
                double z = PointsOfTheCloud[3 * index + 2] + PtTranslation.Z;
                return new CPPoint3D(x, y, z);
            }
            set
            {
                // This is the inverse of the getter. Stored coordinates stay relative, so changing
                // PtTranslation later moves every point returned by this indexer.
                PointsOfTheCloud[3 * index] = value.X - PtTranslation.X;
                PointsOfTheCloud[3 * index + 1] = value.Y - PtTranslation.Y;
                PointsOfTheCloud[3 * index + 2] = value.Z - PtTranslation.Z;
            }
        }

        /// <summary>
        /// Get: Retorna um ponto que são as coordenadas do ponto maximo no cloud de pontos
        /// Set: Envia um ponto que são as coordenadas do ponto maximo no cloud de pontos
        /// </summary>
        public CPPoint3D PtMax
        {
            get;
            private set;
        }

        /// <summary>
        /// Get: Retorna um ponto que são as coordenadas do ponto minimo no cloud de pontos
        /// Set : Envia um ponto que são as coordenadas do ponto minimo no cloud de pontos
        /// </summary>
        public CPPoint3D PtMin
        {
            get;
            private set;
        }

        /// <summary>
        /// Get: Retorna um ponto que são as coordenadas de translação dos pontos do cloud de pontos
        /// Set : Envia um ponto que são as coordenadas de translação dos pontos do cloud de pontos
        /// </summary>
        public CPPoint3D PtTranslation
        {
            get;
            set;
        }

        /// <summary>
        /// Get: Retorna um objeto do tipo CPTree que organiza as coordenadas dos pontos do cloud de pontos
        /// Set : Envia um objeto do tipo CPTree que organiza as coordenadas dos pontos do cloud de pontos
        /// </summary>
        public CPTree KDTree
        {
            set;
            get;
        }

        /// <summary>
        /// Get: Retorna uma lista de objetos do tipo DTMReference sendo cada um uma referência ao Modelo e a superficie
        /// Set : Envia uma lista de objetos do tipo DTMReference de referências a superficies e modelos rodoviarios
        /// </summary>
        public List<DTMReference> DTMReferences
        {
            get;
            set;
        }

        /// <summary>
        /// Get: Retorna um objeto do tipo CPTriangularMesh que representa uma malha triangular
        /// Set : Envia um objeto do tipo CPTriangularMesh que representa uma malha triangular
        /// </summary>
        public CPTriangularMesh TriangularMesh
        {
            get;
            set;
        }

        /// <summary>
        /// Get: Retorna um objeto do tipo CPRectangularMesh que representa uma malha retangular
        /// </summary>
        public CPRectangularMesh RectangularMesh
        {
            get;
            private set;
        }

        /// <summary>
        /// Get: Retorna da coleção de linhas de contornos, um objeto do tipo CPContourLineCollection
        /// Set : Envia um objeto do tipo CPContourLineCollection que representa a coleção de linhas de contornos
        /// </summary>
        public CPContourLineCollection ContourLines
        {
            get;
            set;
        }

        /// <summary>
        /// Get: Retorna da coleção de pontos que representa a lista completa do DTM
        /// Set : Envia um objeto do tipo CPObject que representa a coleção de pontos que pertence ao DTM
        /// </summary>
        public CPObject GraphPointsCloud
        {
            get;
            set;
        }

        /// <summary>
        /// Get: Retorna se tem modelos ou superficies associados ao clooud de pontos 
        /// </summary>
        public bool HasDTMReferences
        {
            get { return DTMReferences.Count > 0; }
        }
        #endregion

        #region Construtor
        public CPPointsCloud() :
            base(GeometricType.PointsCloud, "", "")
        {
            PointsOfTheCloud = new CPMultiList<double>();
            PointColors = new CPMultiList<byte>();
            ColorsOfTheCloud = null;
            // PtMax starts at negative infinity so the first point added always replaces it. PtMin
            // starts from the default CPPoint3D instead, so UpdateMaxMin can only lower it from
            // that starting value.
            PtMax = new CPPoint3D(double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity);
            PtMin = new CPPoint3D();
            PtTranslation = new CPPoint3D(0, 0, 0);
            KDTree = null;
            TriangularMesh = new CPTriangularMesh(this);
            RectangularMesh = new CPRectangularMesh(this);
            ContourLines = new CPContourLineCollection(this);
            GraphPointsCloud = null;
            DTMReferences = new List<DTMReference>();
        }
        #endregion

        #region Função - PointeCloud
        /// <summary>
        /// Função que adiciona pontos ao cloud de pontos
        /// </summary>
        /// <param name="x">Coordenada X do ponto</param>
        /// <param name="y">Coordenada Y do ponto</param>
        /// <param name="z">Coordenada Z do ponto</param>
        /// <param name="color">Cor do ponto</param>
        public void AddPoint(double x, double y, double z, System.Drawing.Color? color = null)
        {
            // Translation is subtracted before storing, but UpdateMaxMin receives the absolute
            // coordinates. The bounds are therefore absolute, which is why the KD-tree calls
            // subtract PtTranslation from them.
            PointsOfTheCloud.Add(x - PtTranslation.X);
            PointsOfTheCloud.Add(y - PtTranslation.Y);
            PointsOfTheCloud.Add(z - PtTranslation.Z);
            UpdateMaxMin(x, y, z);
            // A colour quadruple is always appended, even with no colour given, so PointColors
            // keeps four bytes per point. A missing colour is stored as 0,0,0,0 and reads back as
            // fully transparent black.
            if (color != null)
            {
                PointColors.Add(color.Value.R);
                PointColors.Add(color.Value.G);
                PointColors.Add(color.Value.B);
                PointColors.Add(color.Value.A);
            }
            else
            {
                PointColors.Add(0);
                PointColors.Add(0);
                PointColors.Add(0);
                PointColors.Add(0);
            }
        }

        /// <summary>
        /// Função que adiciona pontos ao cloud de pontos
        /// </summary>
        /// <param name="point">Coordenadas X,Y e Z do ponto</param>
        /// <param name="color">Cor do ponto</param>
        public void AddPoint(CPPoint3D point, System.Drawing.Color? color = null)
        {
            AddPoint(point.X, point.Y, point.Z, color);
        }

        /// <summary>
        /// Função que remove o ponto do indice indicado
        /// </summary>
        /// <param name="index"> Indice do ponto a ser removido</param>
        public void RemovePointAt(int index)
        {
            // Indices are removed from highest to lowest. Removing the lowest first would shift
            // the later entries, so the next RemoveAt would hit a different value. PtMin, PtMax
            // and the KD-tree are not updated here.
            PointsOfTheCloud.RemoveAt(3 * index + 2);
            PointsOfTheCloud.RemoveAt(3 * index + 1);
            PointsOfTheCloud.RemoveAt(3 * index);

            // Colours are removed in the same descending order over the four bytes, which keeps
            // the colour list aligned with the points.
            PointColors.RemoveAt(4 * index + 3);
            PointColors.RemoveAt(4 * index + 2);
            PointColors.RemoveAt(4 * index + 1);
            PointColors.RemoveAt(4 * index + 0);
        }

        /// <summary>
        /// Função que recolhe a coordenada x do ponto do indice indicado
        /// </summary>
        /// <param name="index"> Indice do ponto</param>
        public double GetX(int index)
        {
            return PointsOfTheCloud[3 * index] + PtTranslation.X;
        }

        /// <summary>
        /// Função que envia a coordenada x para o ponto do indice indicado
        /// </summary>
        /// <param name="index"> Indice do ponto</param>
        /// <param name="x">coordenada x</param>
        public void SetX(int index, double x)
        {
            PointsOfTheCloud[3 * index] = x - PtTranslation.X;
        }

        /// <summary>
        /// Função que recolhe a coordenada y do ponto do indice indicado
        /// </summary>
        /// <param name="index"> Indice do ponto</param>
        public double GetY(int index)
        {
            return PointsOfTheCloud[3 * index + 1] + PtTranslation.Y;
        }

        /// <summary>
        /// Função que envia a coordenada y para o ponto do indice indicado
        /// </summary>
        /// <param name="index"> Indice do ponto</param>
        /// <param name="y">Coordenada y</param>
        public void SetY(int index, double y)
        {
            PointsOfTheCloud[3 * index + 1] = y - PtTranslation.Y;
        }


        /// <summary>
        /// Função que recolhe a coordenada z do ponto do indice indicado
        /// </summary>
        /// <param name="index"> Indice do ponto</param>
        public double GetZ(int index)
        {
            return PointsOfTheCloud[3 * index + 2] + PtTranslation.Z;
        }

        /// <summary>
        /// Função que envia a coordenada z para o ponto do indice indicado
        /// </summary>
        /// <param name="index"> Indice do ponto</param>
        /// <param name="z">Coordenada z</param>
        public void SetZ(int index, double z)
        {
            PointsOfTheCloud[3 * index + 2] = z - PtTranslation.Z;
        }

        /// <summary>
        /// Função que atualiza os pontos minimo e maximo do cloud 
        /// </summary>
        /// <param name="dx">Coordenada x</param>
        /// <param name="dy">Coordenada y</param>
        /// <param name="dz">Coordenada z</param>
        private void UpdateMaxMin(double dx, double dy, double dz)
        {
            PtMin.X = Math.Min(PtMin.X, dx);
            PtMin.Y = Math.Min(PtMin.Y, dy);
            PtMin.Z = Math.Min(PtMin.Z, dz);

            PtMax.X = Math.Max(PtMax.X, dx);
            PtMax.Y = Math.Max(PtMax.Y, dy);
            PtMax.Z = Math.Max(PtMax.Z, dz);
        }
        #endregion

        #region Função - Cores Pontos
        /// <summary>
        /// Função que envia as cores dos pontos no indice indicado
        /// </summary>
        /// <param name="index"> Indice do ponto</param>
        public System.Drawing.Color GetPointColor(int index)
        {
            // Bytes are stored as r,g,b,a, but Color.FromArgb takes alpha first, so the order is
            // rearranged here.
            byte r = PointColors[4 * index];
            byte g = PointColors[4 * index + 1];
            byte b = PointColors[4 * index + 2];
            byte a = PointColors[4 * index + 3];
            return System.Drawing.Color.FromArgb(a, r, g, b);
        }

        #endregion

        #region Função - PointCloudColors
        /// <summary>
        /// Função que adiciona cores no cloud de cores
        /// </summary>
        /// <param name="newColor">Cor a ser adicionada</param>
        public void AddColor(System.Drawing.Color newColor)
        {
            // ColorsOfTheCloud is a separate palette, not one entry per point. It is created
            // lazily, and ClearColors sets it back to null rather than emptying it.
            if (ColorsOfTheCloud == null)
            {
                ColorsOfTheCloud = new SysaNix.CPMultiList<byte>();
            }
            ColorsOfTheCloud.Add(newColor.R);
            ColorsOfTheCloud.Add(newColor.G);
            ColorsOfTheCloud.Add(newColor.B);
            ColorsOfTheCloud.Add(newColor.A);
        }

        /// <summary>
        /// Função que retorna se existe ou não um cloud de cores e se este não esta vazio
        /// </summary>
        public bool HasColors()
        {
            return ColorsOfTheCloud != null && ColorsOfTheCloud.Count > 0;
        }

        /// <summary>
        /// Função que envia a cor na posição indicada
        /// </summary>
        /// <param name="elementPosition">Posição da cor a ser retornada</param>
        public System.Drawing.Color GetColorAt(int elementPosition)
        {
            if (ColorsOfTheCloud != null)
            {
                byte r = ColorsOfTheCloud[elementPosition * 4];
                byte g = ColorsOfTheCloud[elementPosition * 4 + 1];
                byte b = ColorsOfTheCloud[elementPosition * 4 + 2];
                byte a = ColorsOfTheCloud[elementPosition * 4 + 3];
                return System.Drawing.Color.FromArgb(a, r, g, b);
            }
            else
            {
                // When no palette exists, white is returned whatever the position.
                return System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// Função que envia o numero de cores existentes no cloud de cores
        /// </summary>
        public int GetColorsSize()
        {
            if (ColorsOfTheCloud != null)
            {
                // Four bytes per colour, so 12 bytes give 3 colours.
                return ColorsOfTheCloud.Count / 4;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Função que remove as cores presentes no cloud de cores
        /// </summary>
        public void ClearColors()
        {
            ColorsOfTheCloud = null;
        }
        #endregion

        #region Funçao - PointCloud TriTerrain
        /// <summary>
        /// Função que cria uma malha TIN de acordo com o metodo, comprimento maximo da aresta dos triangulos, vertices excluidos da superficie, alfa de filtragem e numero de vizinhos naturais
        /// </summary>
        /// <param name="method">Método lvq ou cgal</param>
        /// <param name="maxSideLength">Comprimento máximo aceitável das arestas dos triângulos da malha</param>
        /// <param name="filter">Filtro a ser aplicado aos triângulos da malha</param>
        /// <param name="alpha">Valor do alfa para o filtro baseado na sphere of tin holes </param>
        /// <param name="neighbors">Numero de vizinhos naturais do filtro</param>
        public SysaNix.CPStatus CreateTriangularMesh(CPCGALTriMethod method, double maxSideLength, CPTriangularMeshVertexFilter filter, double alpha, int neighbors)
        {
            if (TriangularMesh.Calculate(method, maxSideLength, alpha, neighbors, filter))
            {
                return CPStatus.OK;
            }
            else
            {
                return CPStatus.TriangularMeshFail;
            }
        }

        /// <summary>
        /// Função que apaga a malha triangular atual
        /// </summary>
        public void ClearTriangularMesh()
        {
            TriangularMesh.Clear();
        }
        #endregion

        #region Funçao - PointCloud QuadTerrain
        /// <summary>
        /// Função que cria a malha de acordo com o metodo de Interpolt, xOrigin, yOrigin, step, azimuth, largura e altura 
        /// </summary>
        /// <param name="method">Metodo Nearest ou Bilinear</param>
        /// <param name="xOrigin">Ponto minimo para origem da malha no eixo X</param>
        /// <param name="yOrigin">Ponto minimo para origem da malha no eixo Y</param>
        /// <param name="step">Distancia entre os vertices da malha</param>
        /// <param name="azimuth">Angulo de inclinação da malha</param>
        /// <param name="width">Comprimento da malha sendo correspondente ao eixo  X caso níao exista azimute </param>
        /// <param name="height">Largura da malha sendo correspondente ao eixo Y  caso níao exista azimute</param>
        public SysaNix.CPStatus CreateRectangularMesh(RectangularMeshInterpolationMethod method, double xOrigin, double yOrigin, double step, double azimuth, double width, double height)
        {
            if (RectangularMesh.Calculate(xOrigin, yOrigin, width, height, azimuth, step, method))
            {
                return CPStatus.OK;
            }
            else
            {
                return CPStatus.RectangularMeshFail;
            }
        }

        /// <summary>
        /// Função que apaga a malha retangular atual
        /// </summary>
        public void ClearRectangularMesh()
        {
            RectangularMesh.Clear();
        }
        #endregion

        #region Funçao - PointCloud Contours
        public SysaNix.CPStatus CreateContourLines(ContoursBaseMesh baseMesh, ContoursInterpolationMethod method, double contoursInterval)
        {
            CPStatus ret;
            // Earlier contours are always discarded first, and again on failure, so a failed run
            // never leaves a mix of old and partial lines. A base mesh that is neither triangular
            // nor rectangular returns OK with no contours.
            ClearContours();
            if (baseMesh == ContoursBaseMesh.Triangular)
            {
                ret = ContourLines.CreateContourLinesTriTerrain(contoursInterval, method);
            }
            else if (baseMesh == ContoursBaseMesh.Rectangular)
            {
                ret = ContourLines.CreateContourLinesQuadTerrain(contoursInterval);
            }
            else
            {
                ret = CPStatus.OK;
            }

            if (ret != CPStatus.OK)
                ClearContours();

            return ret;
        }

        /// <summary>
        /// Função que apaga as linhas de contornos atuais
        /// </summary>
        public void ClearContours()
        {
            ContourLines.Clear();
        }
        #endregion

        #region Função - Clear
        /// <summary>
        /// Função que apaga os DTM's associados ao cloud de pontos
        /// </summary>
        public void ClearDTMList()
        {
            DTMReferences.Clear();
        }
        #endregion

        #region Funçao - PointCloud Interpolaçao
        /// <summary>
        /// Função que interpola a coordenada Z do ponto nas superficies associadas ao cloud de pontos
        /// </summary>
        /// <param name="x">Coordenadas X do ponto</param>
        /// <param name="y">Coordenadas Y do ponto</param>
        /// <param name="z">Coordenadas Z do ponto</param>
        public bool InterpolateZ(double x, double y, out double z)
        {
            bool ret = false;
            // Z stays positive infinity when there is no handler, no references, or no surface
            // succeeds.
            z = double.PositiveInfinity;

            if (InterpolateElevationHandler == null)
            {
                return false;
            }

            InterpolateElevationEventArgs elargs = new InterpolateElevationEventArgs();

            // Linked surfaces are tried in list order, and the first one whose handler reports
            // Success supplies Z. One args object is reused, so each handler must set Success
            // itself.
            foreach (DTMReference dtmref in DTMReferences)
            {
                elargs.DTMReference = dtmref;
                elargs.X = x;
                elargs.Y = y;

                InterpolateElevationHandler(this, elargs);

                if (ret = elargs.Success)
                {
                    z = elargs.Z;
                    break;

                }
            }
            return ret;
        }

        /// <summary>
        /// Função que interpola os lados de um triangulo
        /// </summary>
        /// <param name="startPoint">Ponto inicial</param>
        /// <param name="endPoint">Ponto final</param>
        /// <param name="intersections">Interceções do lado do triangulo com superficies</param>
        public bool InterpolateSides(CPPoint3D startPoint, CPPoint3D endPoint, out List<CPPoint3D> intersections)
        {
            intersections = null;
            bool ret = false;

            if (InterpolateElevationHandler == null)
            {
                return false;
            }
            InterpolateSideEventArgs elargs = new InterpolateSideEventArgs(startPoint, endPoint);

            foreach (DTMReference dtmref in DTMReferences)
            {
                elargs.DTMReference = dtmref;

                InterpolateElevationHandler(this, elargs);
                if (ret = elargs.Success)
                {

                    // The intersections are copied into a new list, so later changes to the args
                    // list do not affect the result.
                    intersections = new List<CPPoint3D>();
                    intersections.AddRange(elargs.Intersections);

                    break;
                }
            }

            return ret;
        }
        #endregion

        #region Função - Pack
        public SysaNix.CPStatus Pack()
        {
            if (PointsOfTheCloud != null && PointsOfTheCloud.Count > 0)
            {
                PointsOfTheCloud.Pack();
            }
            return SysaNix.CPStatus.OK;
        }
        #endregion

        #region Função - To String
        /// <summary>
        /// Função tostring
        /// </summary>
        public override String ToString()
        {
            return "PointsCloud[ Number of points = " + Count + "]";
        }
        #endregion

        #region Função - Serializar
        /// <summary>
        /// Função que reconstrói o cloud de pontos 
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            // Only version 1 data is read. Any other version leaves the cloud as constructed after
            // the base fields. The read order must match SerializeOut field for field.
            base.SerializeIn(binStream);
            if (Version == 1)
            {
                int ptsCount = binStream.ReadInt32();
                for (int i = 0; i < ptsCount; i++)
                {
                    PointsOfTheCloud.Add(binStream.ReadDouble());
                }
                PointsOfTheCloud.Pack();

                KDTree = new CPTree();
                KDTree.SerializeIn(binStream);
                // An empty tree was written when none existed, so an empty tree read back means
                // "no tree" and is turned back into null.
                if (KDTree.Count == 0)
                {
                    KDTree = null;
                }

                ptsCount = binStream.ReadInt32();
                // Coordinates are appended to the existing list, but colours are cleared first.
                // Loading into a non-empty cloud therefore leaves the two lists out of step.
                PointColors.Clear();
                for (int i = 0; i < ptsCount; i++)
                {
                    PointColors.Add(binStream.ReadByte());
                }
                PtTranslation.SerializeIn(binStream);
                PtMax.SerializeIn(binStream);
                PtMin.SerializeIn(binStream);
                TriangularMesh.SerializeIn(binStream);
                RectangularMesh.SerializeIn(binStream);
                ContourLines.SerializeIn(binStream);
            }
        }

        /// <summary>
        /// Função que escreve dados do cloud de pontos num ficheiro
        /// </summary>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            // The count is written right after packing, so only the packed contents are stored.
            Pack();
            binStream.Write(PointsOfTheCloud.Count);
            foreach (Double pnt in PointsOfTheCloud)
            {
                Double x = (Double)pnt;
                binStream.Write(x);
            }

            if (KDTree != null)
            {
                KDTree.SerializeOut(binStream);
            }
            else
            {
                // A placeholder empty tree is written so the stream layout stays fixed, and the
                // field is restored to null afterwards.
                KDTree = new TortaTix.PointCloud.CPTree();
                KDTree.SerializeOut(binStream);
                KDTree = null;
            }

            binStream.Write(PointColors.Count);
            for (int i = 0; i < PointColors.Count; i++)
            {
                binStream.Write(PointColors[i]);
            }
            PtTranslation.SerializeOut(binStream);
            PtMax.SerializeOut(binStream);
            PtMin.SerializeOut(binStream);
            TriangularMesh.SerializeOut(binStream);
            RectangularMesh.SerializeOut(binStream);
            ContourLines.SerializeOut(binStream);
        }
        #endregion

        #region função - Kd tree
        public void CreateKdTree(bool calculate)
        {
            KDTree = new CPTree();
            if (calculate)
            {
                // The tree works in stored, relative coordinates, so translation is subtracted
                // from the absolute bounds.
                KDTree.Calculate(this, PtMax - PtTranslation, PtMin - PtTranslation, GetVerticesPerNodeSize());
            }
        }

        /// <summary>
        /// Função que atualiza a Kd-tree
        /// </summary>
        public void UpdateKdTree()
        {
            if (KDTree == null)
            {
                KDTree = new CPTree();
            }
            // The tree is rebuilt from scratch from the current points and bounds. Points changed
            // through setters do not update PtMin or PtMax.
            KDTree.Clear();
            KDTree.Calculate(this, PtMax - PtTranslation, PtMin - PtTranslation, GetVerticesPerNodeSize());
        }
        #endregion

        #region função - GetSubCloud
        /// <summary>
        /// Função que envia um tile com pontos dentro da KD tree
        /// </summary>
        public CPPointsCloud GetSubCloud(CPGlobalStructs.CPCursorArea area)
        {
            // The query area is moved into relative coordinates to match the tree. The constructor
            // argument order here is max X, max Y, min X, min Y.
            CPGlobalStructs.CPCursorArea tempArea = new CPGlobalStructs.CPCursorArea(area.maxX - PtTranslation.X,
                area.maxY - PtTranslation.Y, area.minX - PtTranslation.X, area.minY - PtTranslation.Y);
            // This method needs KDTree to be built already. Filter builds it, but other callers
            // must do so themselves.
            List<int> leaves = KDTree.GetLeaves(tempArea, 0);
            CPPointsCloud ret = new CPPointsCloud();
            // The sub-cloud shares the parent's translation, so its stored values match the
            // parent's relative values.
            ret.PtTranslation = new CPPoint3D(PtTranslation);
            foreach (int i in leaves)
            {
                CPTreeNode pNode = KDTree[i];
                for (int j = pNode.LeftNode; j <= pNode.RightNode; ++j)
                {
                    double dx = PointsOfTheCloud[3 * j];
                    double dy = PointsOfTheCloud[3 * j + 1];
                    double dz = PointsOfTheCloud[3 * j + 2];

                    // Each leaf covers a range of point indices that can extend past the area, so
                    // points are filtered again. Bounds are half-open: min excluded, max included,
                    // so neighbouring 1 m cells in Filter never take the same point twice.
                    if (dx <= tempArea.minX || dx > tempArea.maxX || dy <= tempArea.minY || dy > tempArea.maxY)
                    {
                        continue;
                    }
                    ret.AddPoint(dx + PtTranslation.X, dy + PtTranslation.Y, dz + PtTranslation.Z);
                }
            }
            return ret;
        }

        /// <summary>
        /// Função que envia um tile com pontos dentro de um rectangulo
        /// </summary>
        /// <param name="rectangle">Rectangulo limite</param>
        public CPPointsCloud GetSubCloud(CPRectangle rectangle)
        {
            double maximoX, maximoY, minimoX, minimoY;
            rectangle.MaxMin(out maximoX, out maximoY, out minimoX, out minimoY);

            CPPointsCloud tempCloud = GetSubCloud(new CPGlobalStructs.CPCursorArea(maximoX, maximoY, minimoX, minimoY));
            // Angles are rounded to 8 decimals. At multiples of 90 degrees the bounding box is
            // treated as the rectangle itself and returned as is.
            double r = SysaNix.CPMath.Fix(rectangle.Angle.Radian, 8);
            if (r == SysaNix.CPMath.Fix(Math.PI / 2, 8) ||
                r == SysaNix.CPMath.Fix(Math.PI, 8) ||
                r == SysaNix.CPMath.Fix(3 * Math.PI / 2, 8) ||
                r == SysaNix.CPMath.Fix(2 * Math.PI, 8))
            {
                return tempCloud;
            }

            // These lines change a copy of the caller's rectangle: the origin is translated and
            // rotated, and the angle is set to zero.
            rectangle = new CPRectangle(rectangle);
            rectangle.Origin.X -= PtTranslation.X;
            rectangle.Origin.Y -= PtTranslation.Y;
            rectangle.Origin.Z -= PtTranslation.Z;

            // The points are rotated by the negative angle so the rectangle becomes axis-aligned.
            // The test then uses plain min and max comparisons in relative coordinates.
            double cos = Math.Cos(-rectangle.Angle.Radian);
            double sin = Math.Sin(-rectangle.Angle.Radian);

            rectangle.Origin = rectangle.Origin.Rotate(new CPAngle(-rectangle.Angle.Radian));
            rectangle.Angle.Radian = 0;
            rectangle.MaxMin(out maximoX, out maximoY, out minimoX, out minimoY);

            CPPointsCloud c = new CPPointsCloud();
            c.PtTranslation = new CPPoint3D(PtTranslation);
            // This reads tempCloud's stored values directly. They are relative because tempCloud
            // was given the same translation.
            for (int index = 0; index < tempCloud.PointsOfTheCloud.Count; index += 3)
            {
                double dx = tempCloud.PointsOfTheCloud[index];
                double dy = tempCloud.PointsOfTheCloud[index + 1];
                double dz = tempCloud.PointsOfTheCloud[index + 2];

                double newX = dx * cos - dy * sin;
                double newY = dx * sin + dy * cos;

                if (newY > maximoY || newY < minimoY || newX > maximoX || newX < minimoX)
                {
                    continue;
                }
                c.AddPoint(dx + PtTranslation.X, dy + PtTranslation.Y, dz + PtTranslation.Z);
            }
            return c;
        }
        #endregion

        #region função - obter tamanho dos vértices
        /// <summary>
        /// Função que obtém o tamanho dos vértices
        /// </summary>
        private int GetVerticesPerNodeSize()
        {
            // Leaf size grows with the cloud and is clamped to the range 100 to 2000. For example,
            // 50,000 points give 100, 500,000 give 2000, and 1,000,000 give 5000, clamped to 2000.
            int nOfNodes = Count / 100;

            if (nOfNodes >= 100)
            {
                if (nOfNodes <= 2000)
                {
                    return nOfNodes;
                }

                return 2000;
            }

            return 100;
        }
        #endregion

        #region função - filter
        /// <summary>
        /// Função que filtra os pontos do cloud de pontos
        /// </summary>
        public CPPointsCloud Filter(int pointsPerSquareMeter)
        {
            CPPointsCloud ret = new CPPointsCloud();
            ret.PtTranslation = new CPPoint3D(PtTranslation);

            // Filter thins the cloud to at most pointsPerSquareMeter points per 1 m by 1 m cell. A
            // cloud smaller than that limit is copied whole.
            if (Count < pointsPerSquareMeter)
            {
                for (int i = 0; i < Count; i++)
                {
                    CPPoint3D pnt = this[i];
                    ret.AddPoint(pnt.X, pnt.Y, pnt.Z);
                }
                return ret;
            }
            if (KDTree == null) CreateKdTree(true);

            // The grid of cells covers the bounds rounded outward to whole units.
            double minX = Math.Floor(PtMin.X);
            double maxX = Math.Ceiling(PtMax.X);

            double minY = Math.Floor(PtMin.Y);
            double maxY = Math.Ceiling(PtMax.Y);

            for (double x = minX; x < maxX; x++)
            {
                for (double y = minY; y < maxY; y++)
                {
                    CPPointsCloud c = GetSubCloud(new CPGlobalStructs.CPCursorArea(x + 1, y + 1, x, y));
                    if (c != null && c.Count != 0)
                    {
                        if (c.Count > pointsPerSquareMeter)
                        {
                            // The first index is kept, and the last too when more than one point
                            // is wanted. The gaps are then bisected from the end toward the start
                            // until the quota is met. For example, 9 points with a quota of 4 give
                            // indices 0, 4, 6, 8.
                            List<int> indexes = new List<int>();
                            indexes.Add(0);
                            if (pointsPerSquareMeter > 1)
                            {
                                indexes.Add(c.Count - 1);
                            }
                            while (indexes.Count < pointsPerSquareMeter)
                            {
                                // Inserting at i moves the upper half of the list, so the loop
                                // walks downward. Points already present can be repeated once the
                                // gaps become too small to split.
                                for (int i = indexes.Count - 1; i > 0 && indexes.Count < pointsPerSquareMeter; i--)
                                {
                                    int index = (indexes[i] + indexes[i - 1]) / 2;
                                    indexes.Insert(i, index);
                                }
                            }
                            for (int i = 0; i < indexes.Count; i++)
                            {
                                CPPoint3D pnt = c[indexes[i]];
                                ret.AddPoint(pnt.X, pnt.Y, pnt.Z);
                            }
                        }
                        else
                        {
                            // Cells at or below the quota are kept whole.
                            for (int i = 0; i < c.Count; i++)
                            {
                                CPPoint3D pnt = c[i];
                                ret.AddPoint(pnt.X, pnt.Y, pnt.Z);
                            }
                        }
                    }
                }
            }
            return ret;
        }
        #endregion
    }
}
