/*
 * Holds one class council minute, filled in the constructor by Ligacao.Carregar from
 * EquipaPedagogicaActas by primary key.
 */
using System;

namespace InovarDal.IdentOrmModel.Atas
{
    /// <summary>
    /// Ata de conselho de turma (equipa pedagógica)
    /// </summary>
    public class EquipaPedagogicaActa
    {
        public int Pk_EquipaPedagogicaActas { get; set; }
        public string NumeroAta { get; set; }
        public DateTime Data { get; set; }
        public string Hora { get; set; }
        public int Fk_Sala { get; set; }
        /// <summary>
        /// True only when Carregar read a non-null Fk_Sala. Otherwise Fk_Sala stays 0 and is not a
        /// room id.
        /// </summary>
        public bool Fk_SalaHasValue { get; set; }
        public int Fk_Presidente { get; set; }
        public int Fk_Secretario { get; set; }
        public string Acta { get; set; }

        public EquipaPedagogicaActa(int id)
        {
            Ligacao.Carregar(this, "SELECT * FROM EquipaPedagogicaActas WHERE Pk_EquipaPedagogicaActas = @id", new { id });
        }
    }
}
