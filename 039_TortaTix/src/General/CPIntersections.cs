using System;
using TortaTix.Point;
using TortaTix.BasicObjects;
using SysaNix;
using TortaTix.General;

namespace TortaTix.General
{
	/// <summary>
	/// Intersections of lines and circles in the XY plane; Z is ignored unless stated.
	/// </summary>
	public class CPIntersections
	{
		#region Calculos de Interseccao de Linhas
		public static bool LineSegmentsIntersection(CPLine line1, CPLine line2, ref CPPoint3D pInter)
		{
			// Segment test: the crossing must lie within both segments.
			return LineSegmentsIntersection(line1.StartPoint.X,line1.StartPoint.Y,line1.EndPoint.X,line1.EndPoint.Y,line2.StartPoint.X,line2.StartPoint.Y,line2.EndPoint.X,line2.EndPoint.Y,ref pInter);	
		}
		
		public static bool LineSegmentsIntersectionWithElevation(CPLine line1, CPLine line2, ref CPPoint3D pInter)
		{
			if( LineSegmentsIntersection(line1.StartPoint.X,line1.StartPoint.Y,line1.EndPoint.X,line1.EndPoint.Y,line2.StartPoint.X,line2.StartPoint.Y,line2.EndPoint.X,line2.EndPoint.Y,ref pInter) )
			{
				// Z is interpolated along line2 by the 2D distance from its start; Z equal to
				// positive infinity on either end marks an unknown elevation, and then the start Z
				// is copied.
				if(line2.StartPoint.Z != Double.PositiveInfinity && line2.EndPoint.Z != Double.PositiveInfinity)
				{
					// For a line2 of zero 2D length the division by zero gives a non-finite Z.
					pInter.Z = line2.StartPoint.Z + ((line2.EndPoint.Z - line2.StartPoint.Z)/(line2.Length2D))*pInter.GetDistance(line2.StartPoint);
				}else{
					pInter.Z = line2.StartPoint.Z;
				}
				
				return true;
			}
			
			return false;
		}
		
		public static bool LineSegmentsIntersection(double line1XBegin, double line1YBegin, double line1XEnd, double line1YEnd, double line2XBegin, double line2YBegin, double line2XEnd, double line2YEnd, ref CPPoint3D pInter)
		{
		   // Bounding boxes are compared first as a quick rejection before the exact test.
		   double xBLine1 = line1XBegin > line1XEnd ? line1XBegin : line1XEnd;   
		   double yBLine1 = line1YBegin > line1YEnd ? line1YBegin : line1YEnd;   
		   double xMLine1 = line1XBegin < line1XEnd ? line1XBegin : line1XEnd;   
		   double yMLine1 = line1YBegin < line1YEnd ? line1YBegin : line1YEnd;   

		   double xBLine2 = line2XBegin > line2XEnd ? line2XBegin : line2XEnd;   
		   double yBLine2 = line2YBegin > line2YEnd ? line2YBegin : line2YEnd;   
		   double xMLine2 = line2XBegin < line2XEnd ? line2XBegin : line2XEnd;   
		   double yMLine2 = line2YBegin < line2YEnd ? line2YBegin : line2YEnd;   

		   if( xBLine1<xMLine2 || xMLine1>xBLine2 || yBLine1<yMLine2 || yMLine1>yBLine2 )   
		        return false;  
		   double j=line1XEnd - line1XBegin;  
		   double k=line1YEnd - line1YBegin;  
		   double l=line2XEnd - line2XBegin;  
		   double m=line2YEnd - line2YBegin;  
		   double denominator = j*m - l*k;   
		   // Parallel or collinear segments give false, even when they overlap.
		   if(denominator==0) return false; 

		   // variation is the position along segment 1 and variationInverse the position along
		   // segment 2; both must lie in 0..1, ends included, with no tolerance.
		   double variation = (  (line2XBegin - line1XBegin)*m - l*(line2YBegin - line1YBegin) ) / denominator;
		   double variationInverse = (  (line2XBegin - line1XBegin)*k - j*(line2YBegin - line1YBegin) ) / denominator;
		   if( (variation<=1 && variation>=0) && (variationInverse <= 1 && variationInverse >= 0) )   
		   {  
		       // Only X and Y of pInter are written.
		       pInter.X = variation * j +line1XBegin;  
		       pInter.Y = variation * k +line1YBegin;
		       return true;  
		   }  
		   return false;  
		}
		
		public static bool LinexLineIntersection(CPLine line1, CPLine line2, ref CPPoint3D pInter)
		{
			return LinexLineIntersection(line1.StartPoint, line1.EndPoint, line2.StartPoint, line2.EndPoint, ref pInter);
		}
		
		/// <summary>
		/// Algoritmo de intersecao de linhas. Utlizado em intersecao de terminal Master X Centerline e CL de dutos
		/// </summary>
		/// <param name="pi1"> ponto inicial linha 1</param>
		/// <param name="pf1"> ponto final linha 1</param>
		/// <param name="pi2"> ponto inicial linha 2</param>
		/// <param name="pf2"> ponto final linha 2</param>
		/// <returns>retorna o status da operacao e um parametro de saida com a interseccao</returns>
		public static bool LinexLineIntersection(CPPoint3D pi1, CPPoint3D pf1, CPPoint3D pi2, CPPoint3D pf2, ref CPPoint3D pInter)
		{
			// The current X and Y of pInter are passed in so that on false they come back
			// unchanged.
			double varPX = pInter.X;
			double varPY = pInter.Y;
			bool intersetionResult = LinexLineIntersection(pi1.X, pi1.Y, pf1.X, pf1.Y, pi2.X, pi2.Y, pf2.X, pf2.Y, ref varPX, ref varPY);
			pInter.X = varPX;
			pInter.Y = varPY;
			
			return intersetionResult;
		}
		
		/// <summary>
		/// Algoritmo de intersecao de linhas infinitas definidas por dois pontos cada
		/// </summary>
		/// <param name="startPoint1X"> ponto de partida em X 1</param>
		/// <param name="startPoint1Y"> ponto de partida em Y 1</param>
		/// <param name="endPoint1X"> ponto final em X 1 </param>
		/// <param name="endPoint1Y"> ponto final em Y 1 </param>
		/// <param name="startPoint2X"> ponto de partida em X 2 </param>
		/// <param name="startPoint2Y"> ponto de partida em Y 2 </param>
		/// <param name="endPoint2X"> ponto final em X 2</param>
		/// <param name="endPoint2Y"> ponto final em Y 2</param>
		/// <param name="resultX"> resultado final em X</param>
		/// <param name="resultY"> resultado final em Y</param>
		/// <returns> status da operacao</returns>
		public static bool LinexLineIntersection(double startPoint1X, double startPoint1Y, double endPoint1X, double endPoint1Y
						, double startPoint2X, double startPoint2Y, double endPoint2X, double endPoint2Y
						, ref double resultX, ref double resultY)
		{
		    // Treats both inputs as infinite lines; the crossing may lie outside the given points.
		    double deltaX1 = endPoint1X - startPoint1X;
		    double deltaY1 = endPoint1Y - startPoint1Y;
		    double deltaX2 = endPoint2X - startPoint2X;
		    double deltaY2 = endPoint2Y - startPoint2Y;
		    
		    double slope1 = new CPAngle(deltaX1, deltaY1).Radian;
		    double slope2 = new CPAngle(deltaX2, deltaY2).Radian;
		
		    // Equal direction angles mean parallel lines, and a difference of exactly PI means
		    // opposite directions; both give false. The comparisons are exact, so nearly parallel
		    // lines continue and can give very distant points.
		    if( Math.Abs(slope1 - slope2 ) == 0.0 )
		    {
		        return false;
		    }
		
		    // Only slope1 - slope2 = PI is tested, not slope2 - slope1 = PI, so whether reversed
		    // parallels are caught depends on the order.
		    if( Math.Abs(slope1 - slope2 - Math.PI ) == 0.0 )
		    {
		        return false;
		    }
		
		    // Two vertical or two horizontal lines are parallel.
		    if( (deltaX1 == 0.0 && deltaX2 == 0.0) || (deltaY1 == 0.0 && deltaY2 == 0.0) )
		    {
		        return false;
		    }
		
		    // A vertical first line fixes X and the other line's slope gives Y; a vertical second
		    // line is handled by symmetry.
		    if( deltaX1 == 0.0 )
		    {
		        slope2 = deltaY2 / deltaX2;
		        resultX = startPoint1X;
		        resultY = slope2*(resultX - startPoint2X) + startPoint2Y;
		    }
		    else if( deltaX2 == 0.0 )
		    {
		        slope1 = deltaY1 / deltaX1;
		        resultX = startPoint2X;
		        resultY = slope1*(resultX - startPoint1X) + startPoint1Y;
		    }
		    else
		    {
		        slope1 = deltaY1 / deltaX1;
		        slope2 = deltaY2 / deltaX2;
		
		        if( Math.Abs(slope1 - slope2) == 0.0 )
		        {
		            return false;
		        }
		
		        // Solves y = slope1*(x - x1) + y1 = slope2*(x - x2) + y2 for x. For example, lines
		        // y = x and y = -x + 2 meet at x = 1, y = 1.
		        resultX = (slope2 * startPoint2X - slope1 * startPoint1X +
		                   startPoint1Y - startPoint2Y) / (slope2 - slope1);
		
		        resultY = slope1 * (resultX - startPoint1X) + startPoint1Y;
		    }
		
		    return true;
		}
		
		/// <summary>
		/// Metodo que calcula a intersecao de 2 linhas semi infinitas (considera-se linha entre o raio intersectante + o azimute da segunda reta)
		/// </summary>
		/// <param name="point1X">ponto inicial da linha 1 em X</param>
		/// <param name="point1Y">ponto inicial da linha 1 em Y</param>
		/// <param name="azimuthARadians">azimute do segmento A em radianos</param>
		/// <param name="point2X">ponto inicial da linha 2 em X</param>
		/// <param name="point2Y">ponto inicial da linha 2 em Y</param>
		/// <param name="azimuthBRadians">azimute do segmento B em radianos</param>
		/// <param name="resultX"> resultado de intersecao em X</param>
		/// <param name="resultY">resultado de intersecao em Y</param>
		/// <returns> retorna um status indicando o resultado da operacao</returns>
		/// <remarks> cuidado! as linhas NAO precisam estar sobrepostas </remarks>
		public static bool LinexLineIntersection(double point1X, double point1Y, double azimuthARadians, double point2X, double point2Y, double azimuthBRadians
			, ref double resultX, ref double resultY)
		{
			CPPoint3D p1;
			CPPoint3D p2;
			CPPoint3D pi1;
			CPPoint3D pi2;
			
			
			p1 = new CPPoint3D(point1X, point1Y);
			p2 = new CPPoint3D(point2X, point2Y);
			// A length of 1000000 gives a second point on each direction; the result is the
			// crossing of the full lines, which may lie behind either start point.
			pi1 = new CPPoint3D(p1, azimuthARadians, 1000000.0);
			pi2 = new CPPoint3D(p2, azimuthBRadians, 1000000.0);
			
			return LinexLineIntersection(p1.X, p1.Y, pi1.X, pi1.Y, 
				p2.X, p2.Y, pi2.X, pi2.Y, ref resultX, ref resultY);
		}
		
		/// <summary>
		/// Algoritmo de intersecao de linhas. Utlizado em intersecao de terminal Master X Centerline e CL de dutos
		/// </summary>
		/// <param name="line1"> linha 1</param>
		/// <param name="line2"> linha 2</param>
		/// <param name="pInter"> ponto de intersecao</param>
		/// <returns>retorna o status da operacao</returns>
		public static bool LinexLineIntersectionFixedDecimalPlaces(CPLine line1, CPLine line2, ref CPPoint3D pInter)
		{
			return LinexLineIntersectionFixedDecimalPlaces(line1.StartPoint, line1.EndPoint, line2.StartPoint, line2.EndPoint, ref pInter);
		}
		
		/// <summary>
		/// Metodo que calcula a intersecao de 2 linhas semi infinitas (considera-se linha entre o raio intersectante + o azimute da segunda reta)
		/// </summary>
		/// <param name="point1X">ponto inicial da linha 1 em X</param>
		/// <param name="point1Y">ponto inicial da linha 1 em Y</param>
		/// <param name="azimuthARadians">azimute do segmento A em radianos</param>
		/// <param name="point2X">ponto inicial da linha 2 em X</param>
		/// <param name="point2Y">ponto inicial da linha 2 em Y</param>
		/// <param name="azimuthBRadians">azimute do segmento B em radianos</param>
		/// <param name="resultX"> resultado de intersecao em X</param>
		/// <param name="resultY">resultado de intersecao em Y</param>
		/// <returns> retorna um status indicando o resultado da operacao</returns>
		/// <remarks> cuidado! as linhas NAO precisam estar sobrepostas </remarks>
		public static bool LinexLineIntersectionFixedDecimalPlaces(double point1X, double point1Y, double azimuthARadians, double point2X, double point2Y, double azimuthBRadians
			, ref double resultX, ref double resultY)
		{
			CPPoint3D p1;
			CPPoint3D p2;
			CPPoint3D pi1;
			CPPoint3D pi2;
			
			p1 = new CPPoint3D(point1X, point1Y);
			p2 = new CPPoint3D(point2X, point2Y);
			pi1 = new CPPoint3D(p1, azimuthARadians, 1000000.0);
			pi2 = new CPPoint3D(p2, azimuthBRadians, 1000000.0);
			
			return LinexLineIntersectionFixedDecimalPlaces(p1.X, p1.Y, pi1.X, pi1.Y, 
				p2.X, p2.Y, pi2.X, pi2.Y, ref resultX, ref resultY);
		}
		
		/// <summary>
		/// Algoritmo de intersecao de linhas. Utlizado em intersecao de terminal Master X Centerline e CL de dutos
		/// </summary>
		/// <param name="pi1"> ponto inicial linha 1</param>
		/// <param name="pf1"> ponto final linha 1</param>
		/// <param name="pi2"> ponto inicial linha 2</param>
		/// <param name="pf2"> ponto final linha 2</param>
		/// <returns>retorna o status da operacao e um parametro de saida com a interseccao</returns>
		public static bool LinexLineIntersectionFixedDecimalPlaces(CPPoint3D pi1, CPPoint3D pf1, CPPoint3D pi2, CPPoint3D pf2, ref CPPoint3D pInter)
		{
			double varPX = pInter.X;
			double varPY = pInter.Y;
			bool intersetionResult = LinexLineIntersectionFixedDecimalPlaces(pi1.X, pi1.Y, pf1.X, pf1.Y, pi2.X, pi2.Y, pf2.X, pf2.Y, ref varPX, ref varPY);
			pInter.X = varPX;
			pInter.Y = varPY;
			
			return intersetionResult;
		}
		
		/// <summary>
		/// Algoritmo de intersecao de linhas com arredondamento de 6 casas decimais para resultados proximos a zero. Utilizado em curva interior
		/// </summary>
		/// <param name="startPoint1X"> ponto de partida em X 1</param>
		/// <param name="startPoint1Y"> ponto de partida em Y 1</param>
		/// <param name="endPoint1X"> ponto final em X 1 </param>
		/// <param name="endPoint1Y"> ponto final em Y 1 </param>
		/// <param name="startPoint2X"> ponto de partida em X 2 </param>
		/// <param name="startPoint2Y"> ponto de partida em Y 2 </param>
		/// <param name="endPoint2X"> ponto final em X 2</param>
		/// <param name="endPoint2Y"> ponto final em Y 2</param>
		/// <param name="resultX"> resultado final em X</param>
		/// <param name="resultY"> resultado final em Y</param>
		/// <returns> status da operacao</returns>
		public static bool LinexLineIntersectionFixedDecimalPlaces(double startPoint1X, double startPoint1Y, double endPoint1X, double endPoint1Y
						, double startPoint2X, double startPoint2Y, double endPoint2X, double endPoint2Y
						, ref double resultX, ref double resultY)
		{
		    double deltaX1 = endPoint1X - startPoint1X;
		    double deltaY1 = endPoint1Y - startPoint1Y;
		    double deltaX2 = endPoint2X - startPoint2X;
		    double deltaY2 = endPoint2Y - startPoint2Y;
		    
		    // Deltas below 1e-6 are snapped to zero so that nearly vertical or horizontal lines
		    // take the exact vertical or horizontal branches instead of producing huge slopes.
		    if(Math.Abs(deltaX1) < 0.000001) deltaX1 = 0.0;
		    if(Math.Abs(deltaY1) < 0.000001) deltaY1 = 0.0;
		    if(Math.Abs(deltaX2) < 0.000001) deltaX2 = 0.0;
		    if(Math.Abs(deltaY2) < 0.000001) deltaY2 = 0.0;
		    
		    double angle1 = new CPAngle(deltaX1, deltaY1).Radian;
		    double angle2 = new CPAngle(deltaX2, deltaY2).Radian;
		
		  
		    // As in LinexLineIntersection, exact angle equality and a difference of exactly PI
		    // reject parallel lines.
		    if( Math.Abs(angle1 - angle2 ) == 0.0 )
		    {
		        return false;
		    }
		
		    if( Math.Abs(angle1 - angle2 - Math.PI ) == 0.0 )
		    {
		        return false;
		    }
		
		
		    if( (deltaX1 == 0.0 && deltaX2 == 0.0) || (deltaY1 == 0.0 && deltaY2 == 0.0) )
		    {
		        return false;
		    }
		
		    if( deltaX1 == 0.0 )
		    {
		        angle2 = deltaY2 / deltaX2;
		        resultX = startPoint1X;
		        resultY = angle2*(resultX - startPoint2X) + startPoint2Y;
		    }
		    else if( deltaX2 == 0.0 )
		    {
		        angle1 = deltaY1 / deltaX1;
		        resultX = startPoint2X;
		        resultY = angle1*(resultX - startPoint1X) + startPoint1Y;
		    }
		    else
		    {
		        angle1 = deltaY1 / deltaX1;
		        angle2 = deltaY2 / deltaX2;
		
		        if( Math.Abs(angle1 - angle2) == 0.0 )
		        {
		            return false;
		        }
		
		        resultX = (angle2 * startPoint2X - angle1 * startPoint1X +
		                   startPoint1Y - startPoint2Y) / (angle2 - angle1);
		
		        resultY = angle1 * (resultX - startPoint1X) + startPoint1Y;
		    }
		
		    return true;
		}
		
		#endregion
		
		#region Calculo de Interseccao entre Arcos
		/// <summary>
		/// Algoritmo que realiza o calculo da interseccao de arcos de circunferencia 
		/// </summary>
		/// <param name="xc1"> coordenada X do centro da circunferencia 1 </param>
		/// <param name="yc1"> coordenada Y do centro da circunferencia 1 </param>
		/// <param name="r1"> raio 1</param>
		/// <param name="xc2"> coordenada X do centro da circunferencia 2</param>
		/// <param name="yc2"> coordenada Y do centro da circunferencia 2</param>
		/// <param name="r2"> raio 2</param>
		/// <param name="pInter1"> objeto retorno indicando o primeiro ponto de intersecao</param>
		/// <param name="pInter2"> objeto retorno indicando o segundo ponto de interseccao</param>
		/// <returns>quantidade de interseccoes</returns>
		public static byte ArcArcIntersection(double xc1, double yc1, double r1, double xc2, double yc2, double r2, CPPoint3D pInter1, CPPoint3D pInter2)
		{
			// Unset results stay at positive infinity when there is no intersection.
			pInter1.X = Double.PositiveInfinity;
			pInter1.Y = Double.PositiveInfinity;
			pInter2.X = Double.PositiveInfinity;
			pInter2.Y = Double.PositiveInfinity;
			
			// The first centre is moved to the origin to reduce rounding error; the offset is
			// added back at the end.
			double xcOld = xc1;
			double ycOld = yc1;
			xc1 = 0.0;
			yc1 = 0.0;
			xc2 -= xcOld;
			yc2 -= ycOld;
			
			double d = Math.Sqrt(xc2 * xc2 + yc2 * yc2);
			// No intersection when the circles are too far apart or one lies inside the other.
			// Touching gives d equal to r1 + r2, which passes.
			if (d > r1 + r2 || d < Math.Abs(r1 - r2)) return 0;
			
			// r holds -r1^2, so e = d^2 + r1^2 - r2^2; the radical line is then j*y = k*x + e in
			// the branch below.
			double r = -(r1 * r1);
			double e = (xc2 * xc2 + yc2 * yc2) - r - (r2 * r2);
			double cA, cB, cC, j, k;
			byte reSum;
			double x1, x2, y1, y2;
			reSum = 0;
			byte r_mode;
			x1 = 0.0;
			x2 = 0.0;
			y1 = 0.0;
			y2 = 0.0;
			// Solves for the coordinate along the larger centre offset's perpendicular, so the
			// division by j below uses the larger offset and stays well conditioned.
			if(Math.Abs(yc2 - yc1) > Math.Abs(xc2 - xc1))
			{
				r_mode = 1;
				k = 2.0 * -xc2;
				j = 2.0 * yc2;
				cA = j*j + k*k;
				cB = 2.0*(k*e);
				cC = e*e + j*j*r;
				reSum = CPMath.Baschara(cA,cB,cC,ref x1, ref x2);
			}else{
				r_mode = 2;
				k = 2.0 * -yc2;
				j = 2.0 * xc2;
				cA = j*j + k*k;
				cB = 2.0*(k*e);
				cC = e*e + j*j*r;
				reSum = CPMath.Baschara(cA,cB,cC,ref y1, ref y2);
			}
			
			// Only the first Baschara result count is used as the number of intersections.
			if(reSum == 0) return 0;
			
			if(r_mode == 1)
			{
				// If j is effectively zero the radical line cannot be solved for the other
				// coordinate, so it is taken from circle 1 using the mean of the two roots.
				if(CPMath.Fix(j,10.0) != 0.0)
				{
					y1 = (x1 * k + e) / j;
					y2 = (x2 * k + e) / j;
				}else{
					double tmp = 0.5*(x1 + x2);
					cA = 1.0;
					cB = 0.0;
					cC = tmp*tmp - r1*r1;
					CPMath.Baschara(cA, cB, cC, ref y1, ref y2);
				}
			}else{
				if(CPMath.Fix(j, 10.0) != 0.0)
				{
					x1 = (y1 * k + e) / j;
					x2 = (y2 * k + e) / j;
				}else{
					double tmp = 0.5*(y1 + y2);
					cA = 1.0;
					cB = 0.0;
					cC = tmp*tmp - r1*r1;
					CPMath.Baschara(cA, cB, cC, ref x1, ref x2);
				}
			}
			
			pInter1.X = x1 + xcOld;
			pInter1.Y = y1 + ycOld;
			// With a single (tangent) point both outputs get the same coordinates.
			if(reSum == 2)
			{
				pInter2.X = x2 + xcOld;
				pInter2.Y = y2 + ycOld;
			}else{
				pInter2.X = pInter1.X;
				pInter2.Y = pInter1.Y;
			}
			
			return reSum;
		}
		
		/// <summary>
		/// pInter1 and pInter2 must not be null; they are filled in place.
		/// </summary>
		public static byte ArcArcIntersection(CPPoint3D center1, double raio1, CPPoint3D center2, double raio2, ref CPPoint3D pInter1, ref CPPoint3D pInter2)
		{
			return ArcArcIntersection(center1.X, center1.Y, raio1, center2.X, center2.Y, raio2, pInter1, pInter2);
		}
		#endregion
		
		#region Calculo de Interseccao entre Line x Arco
		/// <summary>
		/// Funcao que retorna a quantidade de interseccoes (e o ponto da intersecao) da linha com o arco informado
		/// </summary>
		/// <param name="x1"> ponto inicial da linha em X</param>
		/// <param name="y1"> ponto inicial da linha em Y</param>
		/// <param name="x2"> ponto final em X</param>
		/// <param name="y2">ponto final em Y</param>
		/// <param name="cx"> centro do arco em X</param>
		/// <param name="cy"> centro do arco em Y</param>
		/// <param name="radius"> raio do arco</param>
		/// <param name="pInter1"> objeto retorno mostrando o resultado da primeira intersecao</param>
		/// <param name="pInter2"> objeto retorno mostrando o resultado da segunda interseccao</param>
		/// <returns> quantidade de interseccoes</returns>
		public static byte LineArcIntersection(double x1, double y1, double x2, double y2, double cx, double cy, double radius, ref CPPoint3D pInter1, ref CPPoint3D pInter2)
		{
			//Calculate the T factor and hence the length between pi and pf
		    pInter1.X = Double.PositiveInfinity;
			pInter1.Y = Double.PositiveInfinity;
			pInter2.X = Double.PositiveInfinity;
			pInter2.Y = Double.PositiveInfinity;
			
			// Translates so that the line start is at the origin, improving precision; coordinates
			// are shifted back when the results are written.
			double xcOld1 = x1;
			double ycOld1 = y1;
			x1 = 0.0;
			y1 = 0.0;
			x2 -= xcOld1;
			y2 -= ycOld1;
			cx -= xcOld1;
			cy -= ycOld1;
			
			
		    double dx = x2 - x1;
		    double dy = y2 - y1;
		    // Quadratic in u for a point start + u*(end - start) on the circle; a zero-length line
		    // makes a zero and gives non-finite points.
		    double a = (dx * dx) + (dy * dy);
		    double b = 2.0 * ((dx * (x1 - cx)) + (dy * (y1 - cy)));
		    double c = (cx * cx) + (cy * cy) + (x1 * x1) + (y1 * y1) - 2*(cx * x1 + cy * y1) - (radius * radius);
		 
		    //Initialise our Intersection variables
		    double delta = b * b - 4 * a * c;
		 	int intersectionNumber = 0;
		 	
		    // A negative discriminant means no crossing. Exact equality to zero is rarely reached
		    // with floating point, so tangents usually report two very close points.
		    if(delta < 0.0)
		    {
		        return 0; //no real roots, no intersection
		    }
		    else if(delta == 0.0)
		    {
		        intersectionNumber = 1; //one point of intersection
		    }
		    else
		    {
		        intersectionNumber = 2; //two intersection points
		    }
			
		    //Calculate Delta
		    double dlt = Math.Sqrt(delta);
		 
		    //Setup variables for our intersection points
			double u1 = (-b + dlt) / (a + a);
			pInter1.X = x1 + u1 * (x2 - x1) + xcOld1;
		    pInter1.Y = y1 + u1 * (y2 - y1) + ycOld1;
		    
		    if(intersectionNumber == 1)
		    {
		    	pInter2.X = pInter1.X;
		    	pInter2.Y = pInter1.Y;
		    }else{
			    double u2 = (-b - dlt) / (a + a);
			    pInter2.X = x1 + u2 * (x2 - x1) + xcOld1;
			    pInter2.Y = y1 + u2 * (y2 - y1) + ycOld1;
		    }
		 
		    return (byte)intersectionNumber;
		}
		
		/// <summary>
		/// Funcao que retorna a quantidade de interseccoes (e o ponto da intersecao) da linha com o arco informado
		/// </summary>
		/// <param name="pi"> ponto inicial da linha</param>
		/// <param name="pf"> ponto final da linha</param>
		/// <param name="center"> ponto que define o centro do arco</param>
		/// <param name="radius"> raio do arco</param>
		/// <param name="pInter1"> objeto retorno mostrando o resultado da primeira intersecao</param>
		/// <param name="pInter2"> objeto retorno mostrando o resultado da segunda interseccao</param>
		/// <returns> quantidade de interseccoes</returns>
		public static byte LineArcIntersection(CPPoint3D pi, CPPoint3D pf, CPPoint3D center, double radius, ref CPPoint3D pInter1, ref CPPoint3D pInter2)
		{
			return LineArcIntersection(pi.X, pi.Y, pf.X, pf.Y, center.X, center.Y, radius, ref pInter1, ref pInter2);
		}
		
		/// <summary>
		/// Funcao que retorna a quantidade de interseccoes (e o ponto da intersecao) da linha com o arco informado
		/// </summary>
		/// <param name="line"> objeto de geometria tipo linha</param>
		/// <param name="arc"> objeto de geometria tipo arco</param>
		/// <param name="pInter1"> objeto retorno mostrando o resultado da primeira intersecao</param>
		/// <param name="pInter2"> objeto retorno mostrando o resultado da segunda interseccao</param>
		/// <returns> quantidade de interseccoes</returns>
		public static byte LineArcIntersection(CPLine line, CPArc arc, ref CPPoint3D pInter1, ref CPPoint3D pInter2)
		{
			// Only the arc's centre and radius are used, so points outside the arc's extent are
			// also returned.
			return LineArcIntersection(line.StartPoint, line.EndPoint, arc.Center, arc.Radius, ref pInter1, ref pInter2);
		}
		#endregion
	}
}
