using System;
using CPGraphic.Document;
using TortaTix.Surveying;

namespace Bentley.topoGRAPH.Tg98Converter
{
    public partial class ConvertFieldBook
    {
        /// <summary>
        /// Converts the legacy field book "path/name.geo" into a field book document; its sessions go
        /// to AditionalInfo.AssociatedElement. Succeed is false when the engine can't read the file.
        /// </summary>
        public unsafe ConvertionResult<FieldBookInfo> ConvertFile(string path, string name)
        {
            // The document is made first: a field book the engine can't read is still one, empty, by
            // which ConvertFolder links the traverses and radial shots it names.
            result = Common.CreateResult<FieldBookInfo>(name, Common.ConvertionType.FieldBook);
            CPGraphDocSurveyFieldBook fieldBook = (CPGraphDocSurveyFieldBook)Common.CreateGrafDocInstance(name, string.Empty, string.Empty, Common.ConvertionType.FieldBook);
            result.GraphDoc = fieldBook;
            result.AditionalInfo.FileOwner = name;
            legacyFieldBook = (CTgCaderneta*)Module1.LoadDocument(path, name, Common.ConvertionType.FieldBook);
            if (legacyFieldBook == null)
                return result;
            try
            {
                result.AditionalInfo.AssociatedElement = legacyFieldBook->Secoes != null
                    ? ConvertSessions(legacyFieldBook->Secoes)
                    : new CPSurveySessionCollection();
                foreach (CPSurveySession session in result.AditionalInfo.AssociatedElement)
                    fieldBook.SurveySessions.Add(session);
                result.Succeed = true;
            }
            finally
            {
                Module1.FreeDocument(legacyFieldBook);
                legacyFieldBook = null;
            }
            return result;
        }

        /// <summary>
        /// One session per legacy reading section, with one station (the instrument's) holding the
        /// section's sighted points. A section without points gives null.
        /// </summary>
        private unsafe CPSurveySession ConvertSession(CTgSecaoLeitura* legacySession, int index)
        {
            if (legacySession == null || legacySession->Pontos == null || legacySession->Pontos->GetSize() == 0)
                return null;
            string name = new string(Module1.GetCharBuffer(Module1.GetElementName(&legacySession->Elemento)));
            if (string.IsNullOrEmpty(name))
                name = (index + 1).ToString();
            CPSurveySession session = new CPSurveySession(name, string.Empty, null, null, DateTime.Today);
            CPSurveyStation station = new CPSurveyStation(name, new string(Module1.GetCharBuffer(Module1.GetElementDescription(&legacySession->Elemento))), Common.GetValue(legacySession->AlturaInstrumento));
            for (int i = 0; i < legacySession->Pontos->GetSize(); i++)
                station.AddSightedPoint(ConvertSightedPoint((CTgPontoVisado*)Module1.GetArrayItem(legacySession->Pontos, i)));
            session.Stations.Add(station);
            return session;
        }
    }
}
