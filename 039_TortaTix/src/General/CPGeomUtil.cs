using System;
using System.Collections.Generic;

using SysaNix;
using TortaTix.Point;
using TortaTix.General;
using TortaTix.Roads.HorizontalAlignment;

namespace TortaTix.General
{
	/// <summary>
	/// Stateless helpers for angles, slopes and point and polygon tests, all working in the XY
	/// plane.
	/// </summary>
	public class CPGeomUtil
	{
		#region  Operacoes Angulares e de Declividades
		/// <summary>
		/// Metodo que calcula o angulo central absoluto formado por tres pontos.
		/// </summary>
		/// <param name="firstPoint"> objeto representado o primeiro ponto</param>
		/// <param name="secondPoint"> objeto representado o segundo ponto</param>
		/// <param name="thirdPoint"> objeto representado o terceiro ponto</param>
		/// <returns>retorna o angulo absoluto em radianos</returns>
		public static double CalculateCentralAngle(CPPhi firstPoint, CPPhi secondPoint, CPPhi thirdPoint)
		{
			// Uses only the 2D position of each point; any Z is dropped by the cast.
			return CalculateCentralAngle(firstPoint.Position, secondPoint.Position, thirdPoint.Position);
		}
		
		/// <summary>
		/// Metodo que calcula o angulo central absoluto formado por tres pontos.
		/// </summary>
		/// <param name="firstPoint"> objeto que representa o primeiro ponto</param>
		/// <param name="secondPoint"> objeto que representa o segundo ponto</param>
		/// <param name="thirdPoint"> objeto que representa o terceiro ponto</param>
		/// <returns>retorna o angulo absoluto em radianos</returns>
		public static double CalculateCentralAngle(CPPoint2D firstPoint, CPPoint2D secondPoint, CPPoint2D thirdPoint)
		{
			double dX1;
			double dY1;
			double dX2;
			double dY2;
			double delta;
			CPAzimuth az1;
			CPAzimuth az2;
			
			// The angle is measured between the direction first-to-second and the direction
			// second-to-third, so it is the deflection at the second point, not the interior angle
			// there.
			dX1 = secondPoint.X - firstPoint.X;
			dY1 = secondPoint.Y - firstPoint.Y;
			dX2 = thirdPoint.X - secondPoint.X;
			dY2 = thirdPoint.Y - secondPoint.Y;
			az1 = new CPAzimuth(dX1, dY1);
			az2 = new CPAzimuth(dX2, dY2);
			// The raw azimuth difference can reach nearly 2*PI, so the result is folded into
			// 0..PI; for example azimuths 0.1 and 6.2 give 6.1, folded to about 0.18.
			delta = Math.Abs(az2.Radian - az1.Radian);
			
			/* fix delta when > PI */
			if(delta >= Math.PI)
				delta = 2*Math.PI - delta;
			
			return delta;
		}
		
		/// <summary>
		/// Metodo que calcula o angulo central absoluto formado por dois angulos.
		/// </summary>
		/// <param name="azimuth1"> objeto que representa o azimute 1</param>
		/// <param name="azimuth2"> objeto que representa o azimute 2</param>
		/// <returns>retorna o angulo absoluto em radianos</returns>
		public static double CalculateCentralAngle(CPAzimuth azimuth1, CPAzimuth azimuth2)
		{
			double delta;
			
			// Same folding into 0..PI as for three points; azimuths 350 and 10 degrees give a
			// difference of 20 degrees, not 340.
			delta = Math.Abs(azimuth2.Radian - azimuth1.Radian);
			
			/* fix delta when > PI */
			if(delta >= Math.PI)
				delta = 2*Math.PI - delta;
			
			return delta;
		}
		
		/// <summary>
		/// Metodo que calcula o azimuth 3D inferido da rampa passada como parametro
		/// </summary>
		/// <param name="gradient"> valor da rampa da estaca</param>
		/// <returns> retorna o azimuth 3D calculado em radianos</returns>
		public static double RampToAzimuth(double gradient)
		{
			// Gradient 0 maps to PI/2; a positive gradient lowers the angle and a negative one
			// raises it. For example, a gradient of 1 gives PI/2 - PI/4 = PI/4, and -1 gives
			// 3*PI/4.
			if(gradient < 0.0) return (Math.PI/2) + Math.Atan(Math.Abs(gradient));
			if(gradient > 0.0) return (Math.PI/2) - Math.Atan(gradient);
			return (Math.PI/2);
		}
		
		/// <summary>
		/// Metodo que calcula a rampa no azimuth. Utiliza um ponto a distancia 10 da origem para converter para a rampa
		/// </summary>
		/// <param name="azim"> parametro que indica o azimute em radianos</param>
		/// <returns>retorna a rampa calculada</returns>
		public static double AzimuthToRamp(double azim)
		{
			CPPoint3D tmpPt;
			double tmpRamp;
			// A point 10 units from the origin along the azimuth; the distance cancels in Y/X, so
			// any nonzero length gives the same ratio.
			tmpPt = new CPPoint3D(new CPPoint3D(0.0, 0.0), azim, 10.0);
			// When X is zero the division gives an infinity or NaN, not an exception.
			tmpRamp = tmpPt.Y / tmpPt.X;
			return tmpRamp;
		}
		
		/// <summary>
		/// Metodo que calcula o angulo central a partir de uma rampa de entrada e rampa de saida
		/// </summary>
		/// <param name="initialGradient"> declividade de entrada</param>
		/// <param name="endGradient">declividade de saida</param>
		/// <returns>retorna o angulo central calculado em radianos</returns>
		public static double GetRadianAngleFromRampInRampOut(double initialGradient, double endGradient)
		{
			// The initial value is always overwritten by the assignment inside the if condition.
			double angInRampOut = Double.PositiveInfinity; /* central angle between both slopes, given the curve direction */
			double initialAzimuth;
			double endAzimuth;
			
			initialAzimuth = RampToAzimuth(initialGradient);
			endAzimuth = RampToAzimuth(endGradient);
			// The difference is folded into 0..PI; gradients 1 and -1 give azimuths PI/4 and
			// 3*PI/4, a central angle of PI/2.
			if((angInRampOut = Math.Abs(endAzimuth - initialAzimuth)) > Math.PI)
			{
				angInRampOut = 2*Math.PI - angInRampOut;
			}
		
			return angInRampOut; 
		}
		#endregion
		
		#region Operacoes com pontos
		/// <summary>
		/// funcao util que retorna o ponto central de um conjunto de pontos
		/// </summary>
		/// <param name="vertexA"> ponto A</param>
		/// <param name="vertexB"> ponto B</param>
		/// <param name="vertexC">ponto C</param>
		/// <returns>retorna a media aritmetica entre os pontos</returns>
		public static CPPoint3D Barycenter(CPPoint3D vertexA, CPPoint3D vertexB, CPPoint3D vertexC)
		{
			double baryX, baryY, baryZ;
			
			// Any null vertex gives null instead of throwing.
			if((vertexA == null) || (vertexB == null) || (vertexC == null)) return null;
			
			baryX = (vertexA.X + vertexB.X + vertexC.X) / 3.0;
			baryY = (vertexA.Y + vertexB.Y + vertexC.Y) / 3.0;
			baryZ = (vertexA.Z + vertexB.Z + vertexC.Z) / 3.0;
			
			return new CPPoint3D(baryX, baryY, baryZ);
		}
		
		/// <summary>
		/// Metodo que verifica se o ponto esta sobre o segmento de reta
		/// </summary>
		/// <param name="start"> ponto inicial do segmento</param>
		/// <param name="end"> ponto final do segmento</param>
		/// <param name="pt"> ponto de testes</param>
		/// <param name="precision"> constante que indica o valor de precisao caso os pontos nao estejam sobre a reta </param>
		/// <returns>retorna true se o ponto esta ou false caso contrario</returns>
		public static bool CheckPointIsOverSegment(CPPoint3D start, CPPoint3D end, CPPoint3D pt, double precision)
		{
			double a;
			double b;
			double c;
			
			// Triangle test: the point is on the segment when start-to-point plus point-to-end
			// equals the segment length within precision. Only X and Y are used.
			a = CPMath.Hypot(start.X - end.X, start.Y - end.Y);
			b = CPMath.Hypot(start.X - pt.X, start.Y - pt.Y);
			c = CPMath.Hypot(end.X - pt.X, end.Y - pt.Y);
			// The tolerance is on a length difference, so points just beyond the endpoints or
			// slightly off the line also pass when the excess is below precision.
			if(Math.Abs(a - (b + c)) < precision) return true;
			
			return false;
		}
		
		/// <summary>
		/// Metodo que calcula a intersecao 2D entre dois segmentos de reta
		/// </summary>
		/// <param name="start1"> ponto inicial do segmento 1</param>
		/// <param name="end1"> ponto final do segmento 1</param>
		/// <param name="start2"> ponto inicial do segmento 2</param>
		/// <param name="end2"> ponto final do segmento 2</param>
		/// <param name="ptOut"> ponto de intersecao calculado</param>
		/// <param name="precision"> valor abaixo do qual os parametros sao considerados zero</param>
		/// <param name="check"> indica se a intersecao deve estar dentro dos segmentos</param>
		/// <returns>retorna true se existe intersecao ou false caso contrario</returns>
		public static bool Intersec2D(CPPoint3D start1, CPPoint3D end1, CPPoint3D start2, CPPoint3D end2, ref CPPoint3D ptOut, double precision = 1e-09, bool check = true)
		{
			double denominator;
			double param1;
			double param2;
			
			// A zero denominator means the segments are parallel or collinear; collinear overlaps
			// are reported as no intersection.
			denominator = (end2.X - start2.X) * (end1.Y - start1.Y) - (end2.Y - start2.Y) * (end1.X - start1.X);
			if(denominator == 0.0) return false;
			
			// param1 is the position along segment 1 (0 at start1, 1 at end1); param2 is the
			// position along segment 2.
			param1 = CPMath.Fix(((end2.X - start2.X) * (start2.Y - start1.Y) - (end2.Y - start2.Y) * (start2.X - start1.X)) / denominator, 10.0);
			param2 = CPMath.Fix(((end1.X - start1.X) * (start2.Y - start1.Y) - (end1.Y - start1.Y) * (start2.X - start1.X)) / denominator, 10.0);
			// Values very close to zero are snapped so that crossings at a start point are not
			// rejected by the check below.
			if(Math.Abs(param1) < precision) param1 = 0.0;
			if(Math.Abs(param2) < precision) param2 = 0.0;
			
			// The upper bound 1.0001 admits crossings slightly past each end point; with check
			// false the infinite lines are intersected.
			if(!check || (param1 >= 0.0 && param1 <= 1.0001 && param2 >= 0.0 && param2 <= 1.0001))
			{
				// Only X and Y of ptOut are set; its Z is left as it was.
				ptOut.X = (1.0 - param1) * start1.X + param1 * end1.X;
				ptOut.Y = (1.0 - param1) * start1.Y + param1 * end1.Y;
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Metodo que calcula a intersecao 2D entre duas retas definidas por ponto e azimute
		/// </summary>
		/// <param name="point1"> ponto da reta 1</param>
		/// <param name="azi1"> azimute da reta 1 em radianos</param>
		/// <param name="point2"> ponto da reta 2</param>
		/// <param name="azi2"> azimute da reta 2 em radianos</param>
		/// <param name="point"> ponto de intersecao calculado</param>
		/// <param name="precision"> valor abaixo do qual os parametros sao considerados zero</param>
		/// <param name="check"> indica se a intersecao deve estar dentro dos segmentos</param>
		/// <returns>retorna true se existe intersecao ou false caso contrario</returns>
		public static bool Intersec2D(CPPoint3D point1, double azi1, CPPoint3D point2, double azi2, ref CPPoint3D point, double precision = 1e-09, bool check = true)
		{
			CPPoint3D end1;
			CPPoint3D end2;
			
			// A length of 100000 turns each azimuth into a long segment, so crossings farther than
			// that from either point, or behind a point, are rejected when check is true.
			end1 = new CPPoint3D(point1, azi1, 100000.0);
			end2 = new CPPoint3D(point2, azi2, 100000.0);
			
			return Intersec2D(point1, end1, point2, end2, ref point, precision, check);
		}
		
		/// <summary>
		/// Verifica se o ponto esta dentro do poligono
		/// </summary>
		/// <param name="point"> Ponto de teste</param>
		/// <param name="polygon"> lista de pontos que forma o poligono</param>
		/// <returns>retorna true se o ponto esta dentro do poligono ou false caso contrario</returns>
		public static bool Inside(CPPoint3D point, List<CPPoint3D> polygon)
		{
			CPPoint3D outPoint;
			CPPoint3D testPoint;
			CPPoint3D pt1;
			CPPoint3D pt2;
			int counter;
			int end;
			int i;
			
			// Builds a horizontal ray from the point to 100 units beyond the largest polygon X, so
			// the ray always leaves the polygon.
			testPoint = new CPPoint3D(point);
			foreach(CPPoint3D polyPoint in polygon)
			{
				testPoint.X = Math.Max(testPoint.X, polyPoint.X);
			}
			testPoint.X += 100;
			
			counter = 0;
			outPoint = new CPPoint3D();
			// Only consecutive vertex pairs are tested, so the polygon must repeat its first
			// vertex at the end for the closing edge to be counted.
			for(i = 0, end = polygon.Count-1; i < end; i++)
			{
				pt1 = polygon[i];
				pt2 = polygon[i+1];
				// An edge is tested only when its end points lie on opposite sides of the ray, a
				// vertex on the ray counting as below it, so a crossing at a vertex is counted once.
				if(((pt1.Y > point.Y) != (pt2.Y > point.Y)) && Intersec2D(pt1, pt2, point, testPoint, ref outPoint))
				{
					counter++;
				}
			}
			
			// An odd number of crossings means inside.
			if((counter % 2) != 0)
				return true;
			
			return false;
		}
		
		/// <summary>
		/// Metodo que verifica se o ponto esta dentro do poligono
		/// </summary>
		/// <param name="polygon"> contem a sequencia de vertices do poligono</param>
		/// <param name="point"> ponto de referencia</param>
		/// <returns>retorna a posicao do ponto em relacao ao poligono</returns>
		public static PointPolygonPosition Inside(List<CPPoint3D> polygon, CPPoint3D point)
		{
			double px = polygon[0].X;
		    double py = polygon[0].Y;
		 
		    double sumAng = 0.0;
		    double xv;
		    double yv;
		 
		    // Coordinates are compared after Fix with 3 decimal places, so a point within that
		    // rounding of a vertex counts as Border.
		    if(CPMath.Fix(px,3) - CPMath.Fix(point.X,3)== 0.0 && CPMath.Fix(py,3) - CPMath.Fix(point.Y,3) == 0.0)
		        return PointPolygonPosition.Border; //inline point
		 
		    CPAngle angleType = new CPAngle((px-point.X),(py-point.Y));
		    double corAngle = angleType.Radian;
		 
		    // Sums the signed angle swept from the point to each successive vertex; about 2*PI
		    // means one wind around the point, about 0 means outside. Only consecutive pairs are
		    // used, so the polygon must be closed by repeating its first vertex.
		    for(int i = 1; i < polygon.Count ; i++ ){
		        xv = polygon[i].X;
		        yv = polygon[i].Y;
		        
				//in point or in border
		        if( CPMath.Fix(xv,3) - CPMath.Fix(point.X,3) == 0.0 && 
		            CPMath.Fix(yv,3) - CPMath.Fix(point.Y,3) == 0.0 )
		            return PointPolygonPosition.Border;
				
				CPAngle est3dTmp = new CPAngle(xv - point.X, yv - point.Y);
				// The sign of the cross product gives the turn direction from the previous vertex
				// to this one as seen from the point; zero, meaning collinear, adds nothing.
				double sign = (yv-point.Y)*(px-point.X)-(xv-point.X)*(py-point.Y);
				
				// up side
				if( sign > 0 )
				{
				  double estAngle = est3dTmp.Radian - corAngle;
				  // Normalises the step into 0..2*PI before adding.
				  if(estAngle < 0) estAngle += 2*Math.PI;
				  else if(estAngle > 2*Math.PI) estAngle -= 2*Math.PI;
				      sumAng += estAngle;
				
				// down side      
				}else if( sign < 0 ){
				    double estAngle = corAngle - est3dTmp.Radian;
				    if(estAngle < 0) estAngle += 2*Math.PI;
				    else if(estAngle > 2*Math.PI) estAngle -= 2*Math.PI;
				    sumAng -= estAngle;
				}
				px = xv;
				py = yv;
				corAngle = est3dTmp.Radian;
		    }
		 
		    // A sum near 2*PI or -2*PI, a wind in either direction, is Inside; any other total
		    // falls through to Border.
		    if( Math.Abs(sumAng) < 0.001 ) return PointPolygonPosition.Outside;
		    if( Math.Abs(Math.Abs(sumAng) - 2*Math.PI) < 0.001 ) return PointPolygonPosition.Inside;
		    return PointPolygonPosition.Border;
		}
		
		/// <summary>
		/// Metodo que verifica se uma determinada coordenada esta a esquerda ou direita de outro par de coordenada, 
		/// assumindo-se que existe um ponto de referencia que possua azimute 0
		/// </summary>
		/// <param name="x1">coordenada X do primeiro ponto</param>
		/// <param name="y1">coordenada Y do primeiro ponto</param>
		/// <param name="x2">coordenada X do segundo ponto</param>
		/// <param name="y2">coordenada Y do segundo ponto</param>
		/// <param name="x3">coordenada X do ponto em avaliacao</param>
		/// <param name="y3">coordenada Y do ponto em avaliacao</param>
		/// <returns>retorna o azimuth de posicao indicando se o ponto esta a esquerda ou direita do eixo</returns>
		public static PointPosition SideAz(double x1, double y1, double x2, double y2, double x3, double y3)
		{
			CPAzimuth controllAz;
			CPAzimuth evalAz;
			
			// Both azimuths are measured from the first point, so the result is relative to the
			// line from point 1 to point 2.
			controllAz = new CPAzimuth(x2-x1, y2-y1);
			evalAz = new CPAzimuth(x3-x1, y3-y1);
			// The difference is rebuilt as an azimuth; values near 0, PI or 2*PI, with Fix at 3
			// decimals, are taken as on the axis.
			evalAz = new CPAzimuth(evalAz.Radian - controllAz.Radian);
			
			if( ((CPMath.Fix(evalAz.Radian, 3.0) == 0.0)) ||
		     	((CPMath.Fix(evalAz.Radian, 3.0) == CPMath.Fix(Math.PI, 3.0))) ||
		     	((CPMath.Fix(evalAz.Radian, 3.0) == CPMath.Fix(2*Math.PI, 3.0))) ) return PointPosition.Aligned;
		
		    /* ponto abaixo do eixo (esquerdos) quando o azimute angular formado vai de 180 a 360 (ou de 0 a 180 no sentido horario) */
		    if(evalAz.Radian < Math.PI) return PointPosition.Left;
		    return PointPosition.Right;
		}
		#endregion;
	}
}
