using System.Text;

namespace Bentley.topoGRAPH.GeoReferencing
{
    /// <summary>
    /// Parts of the parcel's georeferencing spreadsheet, a flat OpenDocument spreadsheet (.fods): the
    /// caller joins them in order (initial part, identification, parcel identification, column
    /// titles, one row per vertex, final part) and replaces each VAR_ name with its value.
    /// </summary>
    public class CPGeoRefFods
    {
        private static string Row(params string[] cells)
        {
            StringBuilder row = new StringBuilder("   <table:table-row>\n");
            foreach (string cell in cells)
                row.Append("    <table:table-cell office:value-type=\"string\"><text:p>").Append(cell).Append("</text:p></table:table-cell>\n");
            row.Append("   </table:table-row>\n");
            return row.ToString();
        }

        /// <summary>
        /// The document's start up to the identification sheet: the owner's document number
        /// (VAR_NUMERO_CPF_CNPJ) under "CPF" for an individual, else "CNPJ".
        /// </summary>
        public StringBuilder GetInitial(bool individual)
        {
            StringBuilder text = new StringBuilder();
            text.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n");
            text.Append("<office:document xmlns:office=\"urn:oasis:names:tc:opendocument:xmlns:office:1.0\" ");
            text.Append("xmlns:table=\"urn:oasis:names:tc:opendocument:xmlns:table:1.0\" ");
            text.Append("xmlns:text=\"urn:oasis:names:tc:opendocument:xmlns:text:1.0\" ");
            text.Append("office:version=\"1.2\" office:mimetype=\"application/vnd.oasis.opendocument.spreadsheet\">\n");
            text.Append(" <office:body>\n  <office:spreadsheet>\n");
            text.Append("  <table:table table:name=\"identificacao\">\n");
            text.Append(Row(individual ? "CPF" : "CNPJ", "VAR_NUMERO_CPF_CNPJ"));
            return text;
        }

        /// <summary>Identification of the area and of its owner.</summary>
        public StringBuilder GetPart2_Identification()
        {
            StringBuilder text = new StringBuilder();
            text.Append(Row("natureza_servico", "VAR_NATUREZA_SERVICO"));
            text.Append(Row("tipo_pessoa", "VAR_TIPO_PESSOA"));
            text.Append(Row("nome", "VAR_NOME_DETENTOR"));
            text.Append(Row("VAR_TIPO_CPF_CNPJ", "VAR_NUMERO_CPF_CNPJ"));
            text.Append(Row("denominacao", "VAR_DENOMINACAO_AREA"));
            text.Append(Row("situacao", "VAR_SITUACAO_IMOVEL"));
            text.Append(Row("natureza_area", "VAR_NATUREZA_AREA"));
            text.Append(Row("codigo_incra", "VAR_CODIGO_SNCR_INCRA"));
            text.Append(Row("cns", "VAR_CODIGO_CNS"));
            text.Append(Row("matricula", "VAR_NUMERO_MATRICULA"));
            text.Append(Row("municipios", "VAR_LISTA_MUNICIPIO"));
            text.Append(Row("municipio", "VAR_NOME_MUNICIPIO"));
            text.Append("  </table:table>\n");
            return text;
        }

        /// <summary>Identification of the parcel and of its coordinates.</summary>
        public StringBuilder GetPart3_ParcelIdentification()
        {
            StringBuilder text = new StringBuilder();
            text.Append("  <table:table table:name=\"parcela\">\n");
            text.Append(Row("denominacao", "VAR_NOME_PARCELA"));
            text.Append(Row("parcela", "VAR_NUMERO_PARCELA"));
            text.Append(Row("lado", "VAR_LADO"));
            text.Append(Row("tipo_coordenada", "VAR_TIPO_COORDENADA"));
            text.Append(Row("meridiano_central", "VAR_MERIDIANO_CENTRAL"));
            text.Append(Row("hemisferio", "VAR_HEMISFERIO"));
            text.Append("  </table:table>\n");
            return text;
        }

        /// <summary>Start of the vertices sheet and its column titles.</summary>
        public StringBuilder GetColumnTitles()
        {
            StringBuilder text = new StringBuilder();
            text.Append("  <table:table table:name=\"perimetro\">\n");
            text.Append(Row("vertice", "longitude", "sigma_longitude", "latitude", "sigma_latitude", "altitude", "sigma_altitude",
                "metodo_posicionamento", "tipo_limite", "cns", "matricula", "descricao"));
            return text;
        }

        /// <summary>One vertex row: the vertex, its coordinates and the boundary that starts at it.</summary>
        public StringBuilder GetRowDefinition()
        {
            return new StringBuilder(Row("VAR_VERTICE", "VAR_ESTE_LONGITUDE", "VAR_SIGMA_ESTE", "VAR_NORTE_LATITUDE", "VAR_SIGMA_NORTE",
                "VAR_H", "VAR_SIGMA_H", "VAR_METODO_POSICIONAMENTO", "VAR_TIPO_LIMITE_CONFRONTANTE", "VAR_CNS_CONFRONTANTE",
                "VAR_MATRICULA_CONFRONTANTE", "VAR_DESCRITIVO"));
        }

        /// <summary>End of the vertices sheet and of the document.</summary>
        public StringBuilder GetFinalPart()
        {
            return new StringBuilder("  </table:table>\n  </office:spreadsheet>\n </office:body>\n</office:document>\n");
        }
    }
}
