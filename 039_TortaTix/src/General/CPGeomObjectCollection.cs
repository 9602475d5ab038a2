using System;
using System.Collections.ObjectModel;
using System.IO;

using SysaNix;
using TortaTix.BasicObjects;
using TortaTix.Point;
using TortaTix.PointCloud.Contours;
namespace TortaTix.General
{
	/// <summary>
	/// Objeto que permite armazernar um colecao de objetos geometricos
	/// </summary>
	public class CPGeomObjectCollection: Collection<CPGeomObject>
	{
		/// <summary>
		/// Variavel que determina a posicao atual
		/// </summary>
		private int cursor;
	
		/// <summary>
		/// Construtor de um objeto CPGeomObjectCollection
		/// </summary>
		public CPGeomObjectCollection(CPGeomObjectCollection collection = null)
		{
			// The cursor is used only by GetFirstGeomObject and GetNextGeomObject; it starts at
			// the first slot so that GetNextGeomObject without a prior GetFirstGeomObject begins
			// at index 1.
			this.cursor = 0;
			if(collection != null)
			{
				// Copies references, not objects; both collections then share the same
				// CPGeomObject instances.
				foreach(CPGeomObject geomObj in  collection)
				{
					this.Add(geomObj);
				}
			}
		}
		
		/// <summary>
		/// Shallow copy: the new collection holds the same object references, so changing an
		/// element through the copy changes it in this collection too.
		/// </summary>
		public CPGeomObjectCollection Copy()
		{
			CPGeomObjectCollection copyCol = new CPGeomObjectCollection();
			foreach(CPGeomObject geomObj in this)
			{
				copyCol.AddGeomObject(geomObj);
			}
			
			return copyCol;
		}
		
		/// <summary>
		/// Funcao que adiciona um objeto geometrico CPGeomObject
		/// </summary>
		/// <param name="inputObject"> objeto geometrico que se quer adicionar </param>
		/// <returns>retorna o status da operacao</returns>
		public CPStatus AddGeomObject(CPGeomObject inputObject)
		{
			this.Add(inputObject);
			return CPStatus.OK;			
		}
		
		
		/// <summary>
		/// Funcao que insere um objeto na posicao indicada
		/// </summary>
		/// <param name="elemPos"> posicao de insercao </param>
		/// <param name="inputObject"> objeto geometrico que sera inserido </param>
		/// <returns>Retorna o status da operacao</returns>
		public CPStatus SetGeomObjectAt(int elemPos, CPGeomObject inputObject)
		{
			try 
			{
				// Insert shifts later items up; elemPos equal to Count appends, and anything
				// outside 0..Count is caught and reported as ERROR instead of throwing.
				this.Insert(elemPos, inputObject);
			}catch{ return CPStatus.Generic; }
			return CPStatus.OK;
		}
		
	    /// <summary>
		/// Funcao que retorna o objeto em uma determinada posicao
		/// </summary>
		/// <param name="elemPos"> posicao do objeto que se deseja recuperar </param>
		/// <returns>Retorna o objeto ou null caso nao exista</returns>
		public CPGeomObject GetGeomObjectAt(int elemPos)
		{
			// Out-of-range positions, including any position on an empty list, give null instead
			// of an exception.
			if(elemPos < 0 || elemPos > (this.Count - 1)) return null;
			return this.Items[elemPos];
		}
		
		/// <summary>
		/// Funcao que retorna quantidade de itens na lista
		/// </summary>
		/// <returns> retorna o tamanho da lisa</returns>
		public int GetGeomObjectSize()
		{
			return this.Count;
		}
		
		/// <summary>
		/// Funcao que retorna a posicao de um determinado objeto
		/// </summary>
		/// <param name="inputObject"> objeto geometrico que se deseja localizar a posicao</param>
		/// <returns>retorna a posicao na lista do referido objeto</returns>
		public int IndexOfGeomObject(CPGeomObject inputObject)
		{
			return this.IndexOf(inputObject);
		}
		
		/// <summary>
		/// Metodo que deleta o geomObjec de uma determinada posicao
		/// </summary>
		/// <param name="elemPos"> posicao que deseja deletar</param>
		/// <returns>retorna o status da operacao</returns>
		public CPStatus DeleteGeomObjectAt(int elemPos)
		{
			try
			{
				// An invalid position is turned into ERROR; the list is left unchanged in that
				// case.
				this.RemoveAt(elemPos);
			}catch { return CPStatus.Generic; }
			
			return CPStatus.OK;
		}

	
		/// <summary>
		/// Funcao que exclui um determinado objeto geometrico da lista
		/// </summary>
		/// <param name="inputObject"> objeto geometrico que serera excluido</param>
		/// <returns>retorna o status da operacao</returns>
		public CPStatus DeleteGeomObject(CPGeomObject inputObject)
		{
			// Only the first equal item is removed; ERROR means no match was found.
			if(this.Remove(inputObject))
				return CPStatus.OK;
			else
				return CPStatus.Generic;
		
		}
		
		/// <summary>
		/// Metodo que remove o ultimo objeto geometrico da lista
		/// </summary>
		/// <returns>retorna o status da operacao</returns>
		public CPStatus DeleteLastGeomObject()
		{
			if(this.Count > 0)
			{
				this.RemoveAt(this.Count-1);
				return CPStatus.OK;
			}
			
			return CPStatus.Generic;
		}
		
	
		/// <summary>
		/// Metodo que retorna o primeiro objeto da Lisa
		/// </summary>
		/// <returns>retorna o primeiro objeto geomtrico da lisa</returns>
		public CPGeomObject GetFirstGeomObject()
		{
			if(this.Count == 0) return null;
			// Resets the walk so that GetNextGeomObject continues from the first element.
			cursor = 0;
			return this.Items[cursor];
		}
		
		/// <summary>
		/// Metodo que retorna o proximo objeto da lista
		/// </summary>
		/// <returns>retorna o proximo objeto da lista ou null caso nao exista</returns>
		public CPGeomObject GetNextGeomObject()
		{
			// The cursor advances only when a next element exists, so repeated calls at the end
			// keep returning null without moving past the last item. Removing items during a walk
			// can make the cursor skip or run past elements.
			int tmpPos = cursor + 1;
			if(tmpPos < 0 || tmpPos > (this.Count - 1)) return null;
			cursor = tmpPos;
			return this.Items[cursor];
		}
		
		/// <summary>
		/// Metodo que obtem o ultimo objeto da lista
		/// </summary>
		/// <returns>retorna o ultimo objeto geometrico da lista</returns>
		public CPGeomObject GetLastGeomObject()
		{
			// Does not move the cursor.
			if(this.Count > 0) return this.Items[this.Count - 1];
			return null;
		}
		
		#region Serializaco
		/// <summary>
		/// Metodo virtual que serializa o tipo de objeto a partir de um stream binario
		/// </summary>
		/// <param name="binStream"> Stream binario do arquivo</param>
		/// <remarks>metodo virtual a ser sobrescrito pelos objetos que derivam desta classe </remarks>
		public virtual void SerializeIn(BinaryReader binStream)
		{
			uint size;
	
			// The layout is a uint count followed by, for each object, an int type tag and that
			// object's own payload, matching SerializeOut.
			size = binStream.ReadUInt32();
			for(uint sc = 0; sc < size; ++sc)
			{
				GeometricType geomType;
				
				// The type tag must be read before the payload because it decides which object
				// reads the following bytes.
				geomType = (GeometricType)binStream.ReadInt32();
				// A type tag not listed here adds nothing and reads no payload, so the bytes that
				// follow are then read as the next type tag and the rest of the stream is misread.
				switch(geomType)
				{
					case GeometricType.Arc:
						CPArc arc;
						
						// The constructor arguments only give a valid starting object; SerializeIn
						// replaces its data.
						arc = new CPArc(new CPPoint3D(0.0, 0.0), 0.0, Math.PI, 1.0, ArcSense.CounterClockwise, false);
						arc.SerializeIn(binStream);
						this.Add(arc);
						break;
					case GeometricType.Clothoid:
						CPClothoid clo;
						
						clo = new CPClothoid();
						clo.SerializeIn(binStream);
						this.Add(clo);
						break;
					case GeometricType.Crosshatch:
						CPCrosshatch cross;
						
						cross = new CPCrosshatch((Collection<CPPoint3D>)null);
						cross.SerializeIn(binStream);
						this.Add(cross);
						break;
					case GeometricType.Ellipse:
						CPEllipse ell;
						
						ell = new CPEllipse(new CPPoint3D(), 0.0, 0.0, 0.0);
						ell.SerializeIn(binStream);
						this.Add(ell);
						break;
	                case GeometricType.Line:
	                    CPLine line;
						
	                    line = new CPLine();
						line.SerializeIn(binStream);
						this.Add(line);
	                    break;
					case GeometricType.Parabola:
						CPParabola par;
						
						par = new CPParabola();
						par.SerializeIn(binStream);
						this.Add(par);
						break;
					case GeometricType.Polyline:
						CPPolyline poly;
						
						poly = new CPPolyline();
						poly.SerializeIn(binStream);
						this.Add(poly);
						break;
					case GeometricType.Rectangle:
						CPRectangle rect;
						
						rect = new CPRectangle();
						rect.SerializeIn(binStream);
						this.Add(rect);
						break;
					case GeometricType.Spline:
						CPSpline spl;
						
						spl = new CPSpline();
						spl.SerializeIn(binStream);
						this.Add(spl);
						break;
					case GeometricType.ContourLine:
						CPContourLine cl;
						
						cl = new CPContourLine(0.0, false, ContoursInterpolationMethod.Fast);
						cl.SerializeIn(binStream);
						this.Add(cl);
						break;
				} 
				
			}
		}
		
		/// <summary>
		/// Metodo que faz a serializacao dos dados para um arquivo binario
		/// </summary>
		/// <param name="binStream"> objeto de stream binario apontando para o arquivo destino</param>
		public virtual void SerializeOut(BinaryWriter binStream)
		{
			// Count is written first so SerializeIn knows how many records to read; the order of
			// elements is kept.
			binStream.Write((uint)this.Count);
			foreach(CPGeomObject geomObj in this)
			{
				// The type tag must precede each payload, matching the read order in SerializeIn.
				binStream.Write((int)geomObj.GeometricType);
				geomObj.SerializeOut(binStream);
			}
		}
		#endregion
	}

}
