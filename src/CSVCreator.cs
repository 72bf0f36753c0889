using System;
using System.Text;

namespace solmetix
{
    /// <summary>
    /// Contract for writing a web service response to a temporary CSV file and removing it
    /// afterwards.
    /// </summary>
    interface CSVCreator
    {        
        /// <summary>
        /// fileEnc sets the temporary file's encoding; responseWS is untyped, so implementers must
        /// cast it.
        /// </summary>
        void createCSV(Encoding fileEnc, Object responseWS);
        
        void removeCSV();
        /// <summary>
        /// Valida los datos recibidos del WS de envio de RCOC para verificar que la informacion es correcta 
        /// </summary>
        /// <param name="fileEnc">Encoding del archivo temporal</param>
        string validateData(Encoding fileEnc);
    }
}
