/*
 * Loads the term start, end and interim dates of one class for reports. The application id selects
 * a service from DadosExtraTurmaFactory; that service returns the class's extra data as a raw
 * string and then parses it into ConfigTurmaAvaliacao, whose nine dates are copied into a
 * DadosTurma.
 */
using InovarDal.DataStructRegular;
using InovarMais.Core.Shared;
using InovarServices;

namespace galnevex.Services.Reports
{
    public class DadosTurmaService
    {
        internal static Reports.DadosTurma GetDadosTurma(int app, int idTurma)
        {
            var ret = new Reports.DadosTurma();
            // A zero app or class id returns the 1900-01-01 defaults without calling the factory.
            if (app==0 || idTurma==0)
                {
                    return ret;
                }
            
            var serv = DadosExtraTurmaFactory.GetService((AppItem) app);

            string dadosExtra = serv.GetDadosExtraRaw(idTurma);
            var dadosTyped = serv.Get<ConfigTurmaAvaliacao>(dadosExtra);
            ret.Inicio1P = dadosTyped.Inicio1P;
            ret.Inicio2P = dadosTyped.Inicio2P;
            ret.Inicio3P = dadosTyped.Inicio3P;
            ret.Fim1P = dadosTyped.Fim1P;
            ret.Fim2P = dadosTyped.Fim2P;
            ret.Fim3P = dadosTyped.Fim3P;
            ret.Intercalar1P = dadosTyped.Intercalar1P;
            ret.Intercalar2P = dadosTyped.Intercalar2P;
            ret.Intercalar3P = dadosTyped.Intercalar3P;
            return ret;
        }
    }
}
