/*
 * Single-method factory for IObjectAgenda, so callers can obtain an agenda without depending on a
 * concrete agenda class.
 */
using Bentley.Civil;
using Bentley.Civil.Graphics;
using Bentley.Civil.Objects;
using Bentley.Civil.Geometry.Linear;

namespace Bentley.Civil.CadSystem
    {
    ///--------------------------------------------------------------------------------------
    ///<summary>
    /// Interface factory to create concrete instances of IObjectAgenda.
    ///</summary>
    ///--------------------------------------------------------------------------------------
    public interface IObjectAgendaFactory
        {
        IObjectAgenda GetNewObjectAgenda();
        }
    }
