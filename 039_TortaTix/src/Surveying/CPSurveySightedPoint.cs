using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using TortaTix.Surveying.Configurations;
using TortaTix.General;
using TortaTix.Equation;

namespace TortaTix.Surveying {
    /// <summary>
    /// O dado de ré/vante/irradiação da estação total/taqueômetro eletrônico
    /// </summary>
    public class CPSurveySightedPoint : CPGeomNameableObject {
        //
        // Atributos
        //
        /// <summary>
        /// Tipo do dado. Ré, Vante, Irradiação
        /// </summary>
        public SightType TypeOfSight { get; set; }
        /// <summary>
        /// Tipo da leitura. Horário, Anti-horário ou Azimutal
        /// </summary>
        public ReadingType TypeOfReading { get; set; }
        /// <summary>
        /// Distância horizontal obtida pelo tacômetro
        /// </summary>
        public double? HorizontalDistance { get; set; }
        /// <summary>
        /// Distância inclinada obtida pelo tacômetro
        /// </summary>
        public double? SlopeDistance { get; set; }
        //
        public CPAngle DirectHorizontalAngle { get; set; }
        public CPAngle ReverseHorizontalAngle { get; set; }
        public CPAngle DirectVerticalAngle { get; set; }
        public CPAngle ReverseVerticalAngle { get; set; }
        /// <summary>
        /// Propriedade do instrumento
        /// </summary>
        [Browsable(false)]
        public CPEquipment Equipment { get; set; }
        /// <summary>
        /// Erro de colimação
        /// </summary>
        public string EC { get; set; }
        /// <summary>
        /// Esta variável indica se a diferença entre a distância dos taqueômetros eletrônicos é maior que a tolerância préviamente definida; 
        /// "": diferença em distância horizontal dos taqueômetros eletrônicos menor que a tolerância.
        /// "X": diferença em distância horizontal dos taqueômetros eletrônicos maior que a tolerância.
        /// </summary>
        public string DHxC { get; set; }
        //
        // Construtor
        //
        /// <summary>
        /// O construtor da classe
        /// </summary>
        protected CPSurveySightedPoint()
            : base(GeometricType.Undefined, "", "") {
            //
            // Inicializa as variáveis de controle
            //
            this.TypeOfSight = SightType.Unknown;
            // Each angle starts as a fresh CPAngle, so SerializeIn can fill it in place.
            this.TypeOfReading = ReadingType.Clockwise;
            this.HorizontalDistance = null;
            this.SlopeDistance = null;
            this.DirectHorizontalAngle = new CPAngle();
            this.ReverseHorizontalAngle = new CPAngle();
            this.DirectVerticalAngle = new CPAngle();
            this.ReverseVerticalAngle = new CPAngle();
            this.EC = "";
            this.DHxC = "";
        }
        /// <summary>
        /// The angle and Equipment references are shared with the source, not cloned. EC and DHxC
        /// are not copied and stay null until SetEC/SetDHxC runs.
        /// </summary>
        protected CPSurveySightedPoint(CPSurveySightedPoint sp)
            : base(sp) {
            //
            // Inicializa as variáveis de controle
            //
            this.TypeOfSight = sp.TypeOfSight;
            this.TypeOfReading = sp.TypeOfReading;
            this.HorizontalDistance = sp.HorizontalDistance;
            this.SlopeDistance = sp.SlopeDistance;
            this.DirectHorizontalAngle = sp.DirectHorizontalAngle;
            this.ReverseHorizontalAngle = sp.ReverseHorizontalAngle;
            this.DirectVerticalAngle = sp.DirectVerticalAngle;
            this.ReverseVerticalAngle = sp.ReverseVerticalAngle;
            this.Equipment = sp.Equipment;
        }
        //
        // Métodos
        //
        /// <summary>
        /// Calcula a distância horizontal derivada da distância inclinada e da inclinação do lance.
        /// </summary>
        /// <param name="isZenital">
        /// Indica se o ângulo é referente a zênital "True" ou a vertical "False"
        /// </param>
        /// <param name="alturaLuneta">
        /// Altura da luneta
        /// </param>
        /// <returns>
        /// A distância em metros.
        /// </returns>
        public virtual double CalculateHorizontalDistance(bool isZenital, double? alturaLuneta) {
            // The base class has no instrument geometry, so 0 is returned. Subclasses override
            // this.
            return 0;
        }
        /// <summary>
        /// Calcula a distância derivada da distância inclinada e da inclinação do lance.
        /// </summary>
        /// <param name="alturaInstrumento">
        /// Altura do instrumento
        /// </param>
        /// <param name="isZenital">
        /// Indica se o ângulo é referente a zênital "True" ou a vertical "False"
        /// </param>
        /// <param name="alturaLuneta">
        /// Altura da luneta
        /// </param>
        /// <returns>
        /// O desnível em metros.
        /// </returns>
        public virtual double CalculateHeightDifference(double alturaInstrumento, bool isZenital, double? alturaLuneta) {
            // The base class returns 0. The total-station subclass overrides this.
            return 0;
        }
        /// <summary>
        /// Obtém a distância inclinada do sightedPoint
        /// </summary>
        /// <param name="isZenital">
        /// Indica se o ângulo é referente a zênital "True" ou a vertical "False"
        /// </param>
        /// <returns>A distância inclinada.</returns>
        public double GetSlopeDistance(bool isZenital) {
            //
            // Verifica se a distância inclinada do sightedPoint está disponível 
            //
            if (this.SlopeDistance.HasValue == true) {
                // A stored slope distance always takes precedence over a computed one.
                return this.SlopeDistance.Value;
            }
            //
            // Calcula a distância inclinada
            //
            return CalculateSlopeDistance(isZenital);
        }
        /// <summary>
        /// Obtém a distância horizontal do sightedPoint
        /// </summary>
        /// <param name="isZenital">
        /// Indica se o ângulo é referente a zênital "True" ou a vertical "False"
        /// </param>
        /// <returns>A distância horizontal.</returns>
        public double GetHorizontalDistance(bool isZenital, double? alturaLuneta) {
            //
            // Verifica se a distância horizontal do sightedPoint está disponível 
            //
            if (this.HorizontalDistance.HasValue == true) {
                // A stored horizontal distance always takes precedence. Otherwise the virtual
                // calculation is used, which returns 0 in this base class.
                return this.HorizontalDistance.Value;
            }
            //
            // Calcula a distância horizontal
            //
            return CalculateHorizontalDistance(isZenital, alturaLuneta);
        }
        public double CalculateSlopeDistance(bool isZenital) {
            double VerticalAngle;

            if (this.SlopeDistance.HasValue == true) {
                return this.SlopeDistance.Value;
            }

            //
            // Verifica se há os dados necessários para o cálculo
            //
            if (this.HorizontalDistance.HasValue == false) {
                // PositiveInfinity is used throughout as the "cannot compute" marker, and callers
                // test for it.
                return Double.PositiveInfinity;
            }

            VerticalAngle = this.GetAverageVerticalAngle();

            if (VerticalAngle == Double.PositiveInfinity) {
                return Double.PositiveInfinity;
            }

            // Vertical-convention angles are converted to zenithal form (π − angle) before any
            // trigonometry.
            if (isZenital == false) {
                VerticalAngle = Math.PI - VerticalAngle;
            }

            return (this.HorizontalDistance.Value / Math.Sin(VerticalAngle));
        }
        public double CalculateHorizontalDistance(bool isZenital) {
            double VerticalAngle;

            //
            // Verifica se a distância inclinada esta disponível 
            //
            if (this.SlopeDistance.HasValue == false) {
                // Horizontal distance can only be derived from a stored slope distance, and
                // PositiveInfinity is returned otherwise.
                return Double.PositiveInfinity;
            }
            
            VerticalAngle = this.GetAverageVerticalAngle();

            if (VerticalAngle == Double.PositiveInfinity) {
                return Double.PositiveInfinity;
            }

            if (isZenital == false) {
                VerticalAngle = Math.PI - VerticalAngle;
            }

            // The absolute value keeps the result non-negative even if the angle falls outside (0,
            // π).
            return Math.Abs(this.SlopeDistance.Value * Math.Sin(VerticalAngle));
        }
        public double GetAverageHorizontalAngle() {
            double AverageHorizontalAngle;
            double DirectRadian;
            double ReverseRadian;

            //
            // Verifica se os valores dos ângulos estão atribuidos 
            //
            if (this.ReverseHorizontalAngle.Radian != Double.PositiveInfinity && this.DirectHorizontalAngle.Radian != Double.PositiveInfinity) {
                DirectRadian = this.DirectHorizontalAngle.Radian;
                ReverseRadian = this.ReverseHorizontalAngle.Radian;

                // Direct and reverse face readings should differ by about π, so taking π off their
                // sum and halving gives the mean direction. For example, direct 0.5 and reverse
                // 3.6416 give (0.5 + 3.6416 − π) / 2 = 0.5.
                AverageHorizontalAngle = (DirectRadian + ReverseRadian - Math.PI) / 2.0;

                if (AverageHorizontalAngle < 0) {
                    AverageHorizontalAngle += (2 * Math.PI);
                }

                // When the reverse reading has wrapped past 2π, it is smaller than the direct one
                // and the halved result lands π away, so π is added back. For example, direct 4.0
                // and reverse 0.8584 give 0.8584 first, then 4.0.
                if (ReverseRadian < DirectRadian) {
                    AverageHorizontalAngle += Math.PI;
                }

                return AverageHorizontalAngle;
            }

            // If either face is unset (PositiveInfinity), the direct reading is used as is, which
            // may itself be PositiveInfinity.
            return this.DirectHorizontalAngle.Radian;
        }
        /// <summary>
        /// Obtém o valor medio entre os angulos verticaias direto e reverso
        /// </summary>
        /// <returns>Ângulo vertical médio.</returns>
        public double GetAverageVerticalAngle() {
            // The angles are copied so that a null property can be treated as an unset angle. The
            // stored angles are never modified here.
            var directVertical = this.DirectVerticalAngle == null ? new CPAngle() : new CPAngle(this.DirectVerticalAngle);
            var reverseVertical = this.ReverseVerticalAngle == null ? new CPAngle() : new CPAngle(this.ReverseVerticalAngle);
            double VerticalAngle;
            double DirectRadian;
            double ReverseRadian;

            //
            // Verifica se os valores dos ângulos estão atribuidos 
            //
            if (reverseVertical.Radian != Double.PositiveInfinity && directVertical.Radian != Double.PositiveInfinity) {
                DirectRadian = directVertical.Radian;
                ReverseRadian = reverseVertical.Radian;

                // A direct/reverse vertical pair should sum to about 2π. The amount the sum falls
                // short of 2π is halved and added to the direct reading. For example, direct 1.5
                // and reverse 4.8032 give 1.5 + (6.2832 − 6.3032) / 2 = 1.49.
                VerticalAngle = DirectRadian + ReverseRadian;
                if (VerticalAngle >= Math.PI) {
                    VerticalAngle = (2 * Math.PI - VerticalAngle) / 2.0;
                    VerticalAngle += DirectRadian;
                } else {
                    VerticalAngle /= 2.0;
                    VerticalAngle = DirectRadian - VerticalAngle;
                }

                return VerticalAngle;
            }

            // With only one face available, the direct vertical angle is returned unchanged, or
            // PositiveInfinity when it is unset too.
            return directVertical.Radian;
        }
        public void SetEC(CPAngle collimationTolerance) {
            // EC is set to "X" if either the horizontal or the vertical face pair exceeds the
            // tolerance, and to "" otherwise.
            if (this.VeErroColHor(collimationTolerance) || this.VeErroColVer(collimationTolerance)) {
                this.EC = "X";
            } else {
                this.EC = "";
            }
        }
        public void SetDHxC(CPEquipment equipment, double horizontalDistanceTolerance) {
            // DHxC is "X" when the measured and recomputed horizontal distances differ by more
            // than the tolerance.
            if (this.VeErroDistHor(equipment, horizontalDistanceTolerance)) {
                this.DHxC = "X";
            } else {
                this.DHxC = "";
            }
        }
        //
        // Métodos
        //
        /// <summary>
        /// Obtém os textos das representações dos tipos de visadas (Enumeração SightType).
        /// </summary>
        /// <returns></returns>
        public static Dictionary<SightType, string> GetSightTypeNames() {
            // Unknown maps to an empty string so that it shows as blank in bound lists.
            var list = new Dictionary<SightType, string>();
            list.Add(SightType.Unknown, "");
            list.Add(SightType.BackSight, CPSurveyingStringTable.enumBacksightStr);
            list.Add(SightType.ForeSight, CPSurveyingStringTable.enumForesightStr);
            list.Add(SightType.RadialShot, CPSurveyingStringTable.enumRadialshotStr);
            list.Add(SightType.Auxiliary, CPSurveyingStringTable.enumAuxiliaryStr);
            list.Add(SightType.Intersection, CPSurveyingStringTable.enumIntersectionStr);
            return list;
        }
        /// <summary>
        /// Obtém os textos das representações dos tipos de movimento em leituras circulares angulares (Enumeração ReadingType).
        /// </summary>
        /// <returns></returns>
        public static Dictionary<ReadingType, string> GetReadingTypeNames() {
            var list = new Dictionary<ReadingType, string>();
            list.Add(ReadingType.Clockwise, CPSurveyingStringTable.enumClockwiseStr);
            list.Add(ReadingType.Counterclockwise, CPSurveyingStringTable.enumCounterclockwiseStr);
            list.Add(ReadingType.Azimuth, CPSurveyingStringTable.enumAzimuthStr);
            return list;
        }

        //
        // Métodos privados
        //
        private bool VeErroColVer(CPAngle collimationTolerance) {
            double SegmentoAngular;
            if (this.DirectVerticalAngle != null && this.ReverseVerticalAngle != null) {
                // An invalid angle or tolerance counts as "no error", so EC stays empty rather
                // than flagged.
                if (this.DirectVerticalAngle.IsValid() == false)
                    return false;
                if (this.ReverseVerticalAngle.IsValid() == false)
                    return false;
                if (collimationTolerance.IsValid() == false)
                    return false;
                // The face sum is reduced into [0, 2π] and then folded to its distance from 0 or
                // 2π. For example, 1.5 + 4.8 = 6.3 becomes 0.0168, which is then compared with the
                // tolerance.
                SegmentoAngular = this.ReverseVerticalAngle.Radian;
                double DegressirectVertical = this.DirectVerticalAngle.Radian;
                SegmentoAngular += DegressirectVertical;
                if (SegmentoAngular > 2 * Math.PI)
                    SegmentoAngular -= 2 * Math.PI;
                if (SegmentoAngular >= Math.PI)
                    SegmentoAngular = (2 * Math.PI) - SegmentoAngular;
                if (SegmentoAngular > collimationTolerance.Radian)
                    return true;
            }
            return false;
        }
        private bool VeErroColHor(CPAngle collimationTolerance) {
            double SegmentoAngular;

            // Missing or invalid angles or tolerance leave the point unflagged.
            if (this.DirectHorizontalAngle == null || this.ReverseHorizontalAngle == null)
                return false;

            if (this.DirectHorizontalAngle.IsValid() == false)
                return false;
            if (this.ReverseHorizontalAngle.IsValid() == false)
                return false;
            if (collimationTolerance.IsValid() == false)
                return false;

            SegmentoAngular = this.ReverseHorizontalAngle.Radian;
            double DegressirectHorizontal = this.DirectHorizontalAngle.Radian;
            // The reverse reading is expected at direct + π, wrapped into [0, 2π). For example,
            // direct 4.0 expects 0.8584.
            double expectedReverse = DegressirectHorizontal + Math.PI;

            if (expectedReverse >= 2 * Math.PI)
                expectedReverse -= 2 * Math.PI;

            // The difference is taken as a plain absolute value, with no wrap-around.
            if (Math.Abs(expectedReverse - SegmentoAngular) > collimationTolerance.Radian)
                return true;
            else
                return false;
        }
        private bool VeErroDistHor(CPEquipment equipment, double horizontalDistanceTolerance) {
            // Realiza as verificações de validade dos valores
            if (this.SlopeDistance == null || this.HorizontalDistance == null || this.DirectVerticalAngle == null)
                return false;

            // This uses the same direct/reverse vertical averaging as GetAverageVerticalAngle, but
            // falls back to the stored DirectVerticalAngle object when a face is invalid.
            double verticalAngleCalculated = this.CalcAngVert().Radian;
            if (verticalAngleCalculated == Double.PositiveInfinity)
                return false;

            // In the vertical (non-zenithal) convention the angle is turned into its zenithal
            // complement before taking the sine.
            if (equipment.IsZenithal == false) {
                // Angulo Vertical
                verticalAngleCalculated = Math.PI - verticalAngleCalculated;
            }

            double distHorCalc = this.SlopeDistance.Value * Math.Sin(verticalAngleCalculated);

            // The tolerance is divided by 1000 before comparison. For example, 5 becomes 0.005 in
            // the units of SlopeDistance/HorizontalDistance.
            double tol = horizontalDistanceTolerance / 1000;
            if (Math.Abs(distHorCalc - this.HorizontalDistance.Value) > tol)
                return true;

            return false;
        }
        private CPAngle CalcAngVert() {
            if (this.ReverseVerticalAngle.IsValid() && this.DirectVerticalAngle.IsValid()) {
                double directAng = this.DirectVerticalAngle.Radian;
                double reverseAng = this.ReverseVerticalAngle.Radian;
                double result = directAng + reverseAng;
                if (result >= Math.PI) {
                    result = (2 * Math.PI - result) / 2;
                    result += directAng;
                } else {
                    result /= 2;
                    result = directAng - result;
                }
                return new CPAngle(result);
            } else {
                return this.DirectVerticalAngle;
            }
        }

        /// <summary>
        /// Serializa objeto para o formato binário de entrada.
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeIn(BinaryReader binStream) {
            // The read order must match SerializeOut exactly: base, sight type, reading type,
            // horizontal distance, slope distance, and then the four angles.
            base.SerializeIn(binStream);
            this.TypeOfSight = (SightType)binStream.ReadInt32();
            this.TypeOfReading = (ReadingType)binStream.ReadInt32();
            double aux = binStream.ReadDouble();
            // PositiveInfinity on disk stands for a null distance, so a real distance of
            // PositiveInfinity cannot round-trip.
            this.HorizontalDistance = aux == double.PositiveInfinity ? null : aux;
            aux = binStream.ReadDouble();
            this.SlopeDistance = aux == double.PositiveInfinity ? null : aux;
            // The angles are read into the existing objects, so they must be non-null. The
            // constructors guarantee this.
            this.DirectHorizontalAngle.SerializeIn(binStream);
            this.ReverseHorizontalAngle.SerializeIn(binStream);
            this.DirectVerticalAngle.SerializeIn(binStream);
            this.ReverseVerticalAngle.SerializeIn(binStream);
        }

        /// <summary>
        /// Serializa objeto para o formato binário de saída.
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeOut(BinaryWriter binStream) {
            base.SerializeOut(binStream);
            binStream.Write((int)this.TypeOfSight);
            binStream.Write((int)this.TypeOfReading);
            // Null distances are written as PositiveInfinity, the marker SerializeIn turns back
            // into null.
            binStream.Write(this.HorizontalDistance.HasValue ? this.HorizontalDistance.Value : Double.PositiveInfinity);
            binStream.Write(this.SlopeDistance.HasValue ? this.SlopeDistance.Value : Double.PositiveInfinity);
            // Null angles are replaced with empty ones before writing, so the stream always holds
            // four angles. This changes the object.
            if (this.DirectHorizontalAngle == null)
                this.DirectHorizontalAngle = new CPAngle();
            if (this.ReverseHorizontalAngle == null)
                this.ReverseHorizontalAngle = new CPAngle();
            if (this.DirectVerticalAngle == null)
                this.DirectVerticalAngle = new CPAngle();
            if (this.ReverseVerticalAngle == null)
                this.ReverseVerticalAngle = new CPAngle();
            this.DirectHorizontalAngle.SerializeOut(binStream);
            this.ReverseHorizontalAngle.SerializeOut(binStream);
            this.DirectVerticalAngle.SerializeOut(binStream);
            this.ReverseVerticalAngle.SerializeOut(binStream);
        }
    }

    /// <summary>
    /// O dado de ré/vante/irradiação do taqueômetro ótico
    /// </summary>
    public class CPSurveySightedPointTach : CPSurveySightedPoint {
        /// <summary>
        /// These default to PositiveInfinity, meaning "not read", for this optical instrument.
        /// </summary>
        public double FioMedio { get; set; }
        public double FioSuperior { get; set; }
        public double FioInferior { get; set; }

        //
        // Construtor 
        //
        /// <summary>
        /// O construtor da classe
        /// </summary>
        public CPSurveySightedPointTach()
            : base() {
            //
            // Inicializa as variáveis de controle
            //
            this.FioMedio = this.FioSuperior = this.FioInferior = Double.PositiveInfinity;
        }
        public CPSurveySightedPointTach(CPSurveySightedPointTach sp)
            : base(sp) {
            this.FioInferior = sp.FioInferior;
            this.FioMedio = sp.FioMedio;
            this.FioSuperior = sp.FioSuperior;
        }
    }

    /// <summary>
    /// O dado de ré/vante/irradiação da estação total/tacômetro eletrônico
    /// </summary>
    public class CPSurveySightedPointTS : CPSurveySightedPoint {
        //
        //Atributos
        //
        /// <summary>
        /// Altura do prisma/alvo
        /// </summary>
        public double? SignalHeight { get; set; }
        //
        // Construtor
        //
        /// <summary>
        /// O construtor da classe
        /// </summary>
        public CPSurveySightedPointTS()
            : base() {
            //
            // Inicializa as variáveis de controle
            //
            this.SignalHeight = null;
        }
        public CPSurveySightedPointTS(CPSurveySightedPointTS sp)
            : base(sp) {
            this.SignalHeight = sp.SignalHeight;
        }
        //
        // Métodos
        //
        /// <summary>
        /// Calcula a distância horizontal derivada da distância inclinada, da inclinação do lance e da altura do equipamento.
        /// </summary>
        /// <param name="isZenithal">
        /// Indica se o ângulo é referente a zênital "True" ou a vertical "False"
        /// </param>
        /// <returns>A distância em metros.</returns>
        public override double CalculateHorizontalDistance(bool isZenithal, double? telHeight) {
            // A missing telescope height becomes PositiveInfinity, and then no height correction
            // is applied.
            double telescopeHeight = !telHeight.HasValue ? Double.PositiveInfinity : (double)telHeight;

            double VerticalAngle = GetAverageVerticalAngle();

            if (VerticalAngle == Double.PositiveInfinity) {
                return Double.PositiveInfinity;
            }

            if (isZenithal == false) {
                VerticalAngle = Math.PI - VerticalAngle;
            }

            // The non-virtual overload is called to get the slope-based distance. Calling the
            // virtual one here would recurse into this override.
            double HorDist = this.CalculateHorizontalDistance(isZenithal);
            if (HorDist == Double.PositiveInfinity) {
                return Double.PositiveInfinity;
            }

            if (telescopeHeight == Double.PositiveInfinity) {
                return Math.Abs(HorDist);
            } else {
                // The term telescope height × cos(zenith angle) is subtracted from the
                // slope-derived horizontal distance.
                return Math.Abs(HorDist - (telescopeHeight * Math.Cos(VerticalAngle)));
            }
        }
        /// <summary>
        /// Calcula a distância horizontal derivada da distância inclinada e da inclinação do lance.
        /// </summary>
        /// <param name="instrumentHeight">
        /// Altura do instrumento
        /// </param>
        /// <param name="isZenital">
        /// Indica se o ângulo é referente a zênital "True" ou a vertical "False"
        /// </param>
        /// <returns>A distância em metros.</returns>
        public double CalculaDistanciaHorizontalReiteracao(double instrumentHeight, bool isZenital) {
            // The horizontal distance comes from slope distance and height difference by
            // Pythagoras. If the height difference exceeds the slope distance, the square root
            // gives NaN.
            double Desnivel = CalculaDesnivelReiteracao(instrumentHeight, isZenital);

            if (double.PositiveInfinity == Desnivel || SlopeDistance == null)
                return double.PositiveInfinity;

            //
            // Calcula a distância horizontal por pitágoras
            //
            return Math.Sqrt(this.SlopeDistance.Value * this.SlopeDistance.Value - Desnivel * Desnivel);
        }

        /// <summary>
        /// Calcula o desnível entre a estação de estabelecimento e a do ponto visado.
        /// </summary>
        /// <param name="alturaInstrumento"></param>
        /// <param name="isZenital"></param>
        /// <returns></returns>
        public override double CalculateHeightDifference(double alturaInstrumento, bool isZenital, double? telHeight) {
            // The stored horizontal distance is preferred, and the override is used only when none
            // is stored.
            double dh = CalculaDesnivelReiteracao(alturaInstrumento, isZenital);

            double dist = double.PositiveInfinity;
            if (HorizontalDistance != null)
                dist = HorizontalDistance.Value;
            if (dist == Double.PositiveInfinity)
                dist = CalculateHorizontalDistance(isZenital, telHeight);

            if (dh == Double.PositiveInfinity || dist == Double.PositiveInfinity)
                return Double.PositiveInfinity;

            // The term 0.07 × (distance / 1000)² is added. For example, at 1000 m it adds 0.07,
            // and at 500 m it adds 0.0175.
            dist /= 1000.0;
            return dh + 0.07 * dist * dist;
        }

        /// <summary>
        /// Calcula o erro da distância horizontal de acordo com a expressão (5.15a).
        /// </summary>
        /// <param name="horizDistance">
        /// Distância horizental [metros]
        /// </param>
        /// <param name="equipment">
        /// Parâmetros do equipamento
        /// </param>
        /// <param name="lsmParam"></param>
        /// <returns></returns>
        public double DistanceStandardError(double horizDistance, CPEquipment equipment, CPParametersLSM lsmParam) {
            if (horizDistance == Double.PositiveInfinity)
                return Double.PositiveInfinity;

            // declaração das variáveis
            double VerticalAngleSD;
            double DistanceSDMm;
            double DistanceSDPpm;


            // unidade via LSM ou os valores retornados pelo equipamento
            if (lsmParam.UseEquipmentSD == true) {
                // With UseEquipmentSD, missing equipment values become PositiveInfinity and spread
                // into an infinite result.
                VerticalAngleSD = equipment.GetVerticalAngleSD(); // Método válido para Zênital e Vertical

                DistanceSDMm = (equipment.DistanceSDMm.HasValue == false) ? Double.PositiveInfinity : (Double)equipment.DistanceSDMm.Value;
                DistanceSDPpm = (equipment.DistanceSDPpm.HasValue == false) ? Double.PositiveInfinity : (Double)equipment.DistanceSDPpm.Value;
            } else {
                // The multiplier converts arc-seconds to radians. For example, 5″ × 4.848e-06 ≈
                // 2.42e-05 rad.
                VerticalAngleSD = lsmParam.VerticalAngleSD * 4.84813681109536e-06; // segundos de arco para radianos;
                DistanceSDMm = lsmParam.DistanceSDMm; // milimetro;
                DistanceSDPpm = lsmParam.DistanceSDPpm; // partes por milhão;
            }

            double SlopeDistance = this.SlopeDistance.HasValue ? this.SlopeDistance.Value : Double.PositiveInfinity;

            // Variáveis (metros)
            double ang = DirectVerticalAngle.Radian;

            // Without a slope distance, it is computed from the angles when the direct vertical
            // angle is valid. Otherwise the horizontal distance is used with a 90° angle.
            if (SlopeDistance == Double.PositiveInfinity) {
                if (DirectVerticalAngle.IsValid()) {
                    // This uses this.Equipment when set, and the equipment parameter otherwise.
                    SlopeDistance = this.CalculateSlopeDistance((this.Equipment ?? equipment).IsZenithal);
                } else {
                    SlopeDistance = horizDistance;
                    ang = Math.PI / 2.0; // 90 graus
                }
            }

            // The distance SD is the ppm part scaled by slope distance / 1000, plus the fixed mm
            // part. For example, 2 ppm at 500 gives 1.0 + mm.
            double SD = DistanceSDPpm * SlopeDistance / 1000.0 + DistanceSDMm;

            double dang = VerticalAngleSD;
            double dsd = 1.0;

            // Jacobean
            double dits = -Math.Sin(ang) * SlopeDistance * 1000.0;

            Matrix G = new Matrix(1, 2);
            G.SetElement(0, 0, dsd);
            G.SetElement(0, 1, dits);

            Matrix Sv = new Matrix(2, 2);
            Sv.SetElement(0, 0, SD * SD);
            Sv.SetElement(0, 1, 0.0);
            Sv.SetElement(1, 0, 0.0);
            Sv.SetElement(1, 1, dang * dang);

            // The variance is G·Sv·Gᵀ with independent distance and angle terms: SD² +
            // (sin(ang)·slope in mm)²·σang².
            double dhdd = (G * Sv * Matrix.Transpose(G)).GetElement(0, 0);

            // The division by 1000 converts the result from millimetres to metres.
            double DistanceSDStandardError = Math.Sqrt(dhdd) / 1000.0;

            return DistanceSDStandardError;
        }

        public double DeltaElevationStandardError(double horizDistance, bool isZenithal, CPEquipment equipment, CPParametersLSM lsmParam) {
            if (horizDistance == Double.PositiveInfinity) {
                return double.PositiveInfinity;
            }

            // Declaração das variáveis
            double VerticalAngleSD;
            double DistanceSDMm;
            double DistanceSDPpm;

            // Unidade via LSM ou os valores retornados pelo teodolito eletrônico
            if (lsmParam.UseEquipmentSD == true) {
                VerticalAngleSD = equipment.GetVerticalAngleSD();
                DistanceSDMm = (equipment.DistanceSDMm.HasValue == false) ? Double.PositiveInfinity : (Double)equipment.DistanceSDMm.Value;
                DistanceSDPpm = (equipment.DistanceSDPpm.HasValue == false) ? Double.PositiveInfinity : (Double)equipment.DistanceSDPpm.Value;
            } else {
                VerticalAngleSD = lsmParam.VerticalAngleSD * 4.84813681109536e-06; // segundos de arco para radianos;
                DistanceSDMm = lsmParam.DistanceSDMm; // milimetro;
                DistanceSDPpm = lsmParam.DistanceSDPpm; // partes por milhão;
            }

            double SlopeDistance = this.SlopeDistance.HasValue ? this.SlopeDistance.Value : Double.PositiveInfinity;

            double ang = DirectVerticalAngle.Radian;

            if (SlopeDistance == Double.PositiveInfinity) {
                if (DirectVerticalAngle.IsValid()) {
                    SlopeDistance = this.CalculateSlopeDistance(isZenithal);
                } else {
                    SlopeDistance = horizDistance;
                    ang = Math.PI / 2.0;
                }
            }

            // Zenithal angles are converted to elevation above the horizon. For example, a zenith
            // of 1.4 gives |π/2 − 1.4| ≈ 0.171.
            if (isZenithal == true) {
                ang = Math.Abs(Math.PI / 2.0 - ang);
            } else {
                ang = Math.Abs(3.0 * Math.PI / 2.0 - ang);
            }

            // Instrument height and signal height each carry a unit variance in the covariance
            // below.
            double dhh = 1.0;
            double dhv = 1.0;
            double dang = VerticalAngleSD;
            double dsd = DistanceSDPpm * SlopeDistance / 1000.0 + DistanceSDMm;

            // Jacobeano
            double dhzd = 1.0;
            double dhaz = -1.0;

            // The derivative of the height difference with respect to the angle is the horizontal
            // distance in mm × sec². This grows without bound as the angle nears π/2.
            double dani = 1.0 / Math.Cos(ang);
            double dani2 = horizDistance * 1000.0 * dani * dani;

            // The distance partial is tan(ang). It pairs with the distance variance dsd².
            double dhd = Math.Tan(ang);

            Matrix G = new Matrix(1, 4);
            G.SetElement(0, 0, dhzd);
            G.SetElement(0, 1, dhaz);
            G.SetElement(0, 2, dani2);
            G.SetElement(0, 3, dhd);

            Matrix Sv = new Matrix(4, 4);
            Sv.SetElement(0, 0, dhh * dhh);
            Sv.SetElement(0, 1, 0.0);
            Sv.SetElement(0, 2, 0.0);
            Sv.SetElement(0, 3, 0.0);

            Sv.SetElement(1, 0, 0.0);
            Sv.SetElement(1, 1, dhv * dhv);
            Sv.SetElement(1, 2, 0.0);
            Sv.SetElement(1, 3, 0.0);

            Sv.SetElement(2, 0, 0.0);
            Sv.SetElement(2, 1, 0.0);
            Sv.SetElement(2, 2, dang * dang);
            Sv.SetElement(2, 3, 0.0);

            Sv.SetElement(3, 0, 0.0);
            Sv.SetElement(3, 1, 0.0);
            Sv.SetElement(3, 2, 0.0);
            Sv.SetElement(3, 3, dsd * dsd);

            double dhdd = (G * Sv * Matrix.Transpose(G)).GetElement(0, 0);
            // The error is returned divided by 1000, in the same way as DistanceStandardError.
            double DeltaElevationStandardError = Math.Sqrt(dhdd) / 1000.0;

            return DeltaElevationStandardError;
        }

        public double CalculaDesnivelReiteracao(double alturaInstrumento, bool isZenital) {
            // This needs both a vertical angle and a signal height, and returns PositiveInfinity
            // otherwise.
            double VerticalAngle = GetAverageVerticalAngle();
            if (VerticalAngle == Double.PositiveInfinity || this.SignalHeight == null)
                return Double.PositiveInfinity;

            if (isZenital == false)
                VerticalAngle = Math.PI - VerticalAngle;

            // The height difference is slope × cos(zenith) + instrument height − signal height.
            // For example, 100 × cos(1.5) + 1.5 − 1.8 ≈ 6.77.
            return CalculateSlopeDistance(isZenital) * Math.Cos(VerticalAngle) + alturaInstrumento - this.SignalHeight.Value;
        }

        /// <summary>
        /// Serializa objeto para o formato binário de entrada.
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeIn(BinaryReader binStream) {
            // The signal height follows all the base fields in the stream, with PositiveInfinity
            // standing for null.
            base.SerializeIn(binStream);
            double aux = binStream.ReadDouble();
            SignalHeight = aux == double.PositiveInfinity ? null : aux;
        }

        /// <summary>
        /// Serializa objeto para o formato binário de saída.
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeOut(BinaryWriter binStream) {
            base.SerializeOut(binStream);
            // This must stay last so that it matches SerializeIn.
            binStream.Write(this.SignalHeight.HasValue ? this.SignalHeight.Value : double.PositiveInfinity);
        }
    }

    /// <summary>
    /// A Classe que representa a coleção de sightedPoints de estação total.
    /// </summary>
    public class CPSurveySightedPointTSCollection : BindingList<CPSurveySightedPointTS> {
        /// <summary>
        /// Construtor.
        /// </summary>
        public CPSurveySightedPointTSCollection() {
        }
        /// <summary>
        /// A função que localiza todos os pontos de vante e auxiliares na coleção
        /// </summary>
        /// <returns>
        /// Coleção de pontos de vante e auxiliares.
        /// </returns>
        public CPSurveySightedPointTSCollection FindForeSightCollection() {
            IEnumerable<CPSurveySightedPointTS> foundList = null;

            //
            // Find
            //
            try {
                // Foresights and auxiliaries are grouped together. The query is deferred, so it
                // actually runs at Count() below.
                foundList = this.Where(point => point.TypeOfSight == SightType.ForeSight || point.TypeOfSight == SightType.Auxiliary);
            } catch (Exception error) {
                System.Windows.Forms.MessageBox.Show(error.Message, "FindForeSightCollection - FindByType()");
            }

            if (foundList != null) {
                if (foundList.Count() > 0) {
                    CPSurveySightedPointTSCollection foundCollection = new CPSurveySightedPointTSCollection();
                    foreach (CPSurveySightedPointTS point in foundList) {
                        foundCollection.Add(point);
                    }
                    return foundCollection;
                }
            }

            // When there are no matches, this returns null and not an empty collection, so callers
            // must check for null.
            return null;
        }
        /// <summary>
        /// A função que localiza o primeiro ponto do tipo passado na coleção
        /// </summary>
        /// <param name="type">Tipo do ponto a procurar.</param>
        /// <returns>Ponto da coleção.</returns>
        public CPSurveySightedPointTS FindByType(SightType type) {
            // This returns the first match in list order, or null.
            return this.FirstOrDefault(p => p.TypeOfSight == type);
        }
        public void SetEC(CPAngle collimationTolerance) {
            foreach (CPSurveySightedPointTS point in this) {
                point.SetEC(collimationTolerance);
            }
        }
        public void SetDHxC(CPEquipment equipment, double horizontalDistanceTolerance) {
            foreach (CPSurveySightedPointTS point in this) {
                point.SetDHxC(equipment, horizontalDistanceTolerance);
            }
        }

        public void SerializeIn(BinaryReader binaryStream) {
            // The format is an Int32 count followed by that many points. Items are appended to any
            // that are already present.
            int size = binaryStream.ReadInt32();
            for (int pIndex = 0; pIndex < size; pIndex++) {
                CPSurveySightedPointTS newPoint = new CPSurveySightedPointTS();
                newPoint.SerializeIn(binaryStream);
                this.Add(newPoint);
            }
        }
        public void SerializeOut(BinaryWriter binaryStream) {
            // The count is written first, so SerializeIn knows how many records follow.
            binaryStream.Write(this.Count);
            foreach (CPSurveySightedPointTS point in this) {
                point.SerializeOut(binaryStream);
            }
        }
    }

    /// <summary>
    /// A Classe que representa a coleção de estações de
    /// </summary>
    public class CPSurveyStationCollection : BindingList<CPSurveyStation> {
        /// <summary>
        /// Construtor.
        /// </summary>
        public CPSurveyStationCollection()
            : base() { }

        public void SerializeIn(BinaryReader binaryStream) {
            // The same layout is used here: an Int32 count, then each station in turn. Existing
            // entries are kept.
            int size = binaryStream.ReadInt32();
            for (int pIndex = 0; pIndex < size; pIndex++) {
                CPSurveyStation newStation = new CPSurveyStation();
                newStation.SerializeIn(binaryStream);
                this.Add(newStation);
            }
        }

        public void SerializeOut(BinaryWriter binaryStream) {
            binaryStream.Write(this.Count);
            foreach (CPSurveyStation station in this) {
                station.SerializeOut(binaryStream);
            }
        }
    }
}
