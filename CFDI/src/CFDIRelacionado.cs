/*
 * Represents one related document, identified mainly by a UUID object given to the constructor. It
 * also holds an identifier string, checked by CFDIUtils.validSinLetrasNiEspacios before it is
 * stored, and a separate UUID string. Equality and hashing depend only on the value of the UUID
 * object, so two instances with the same value are treated as equal even if their other fields
 * differ.
 */
using CFDI.src.Utils;
using System;
using System.Xml.Serialization;

namespace CFDI.src
{
    public class CFDIRelacionado {


        private UUID uuidRelacionado;
        private String idCFDIRelacionados;
        private String uuid;
        /// <summary>
        /// No parameterless constructor exists, so every instance starts with a UUID reference,
        /// which may still be null.
        /// </summary>
        public CFDIRelacionado(UUID uuidRelacionado) {
            this.uuidRelacionado = uuidRelacionado;
        }

        public void setUUIDRelacionado(UUID uuidRelacionado) {
            this.uuidRelacionado = uuidRelacionado;
        }

      
        public UUID getUUIDRelacionado() {
            return uuidRelacionado;
        }

        public void setIDRelacionados(String idCFDIRelacionados) {

            // The value is stored only after validSinLetrasNiEspacios returns.
            CFDIUtils.validSinLetrasNiEspacios(idCFDIRelacionados);
            this.idCFDIRelacionados = idCFDIRelacionados;
        }
        public String getIDCFDIRelacionados() {
            return idCFDIRelacionados;
        }

        public void setUUID(string uuid)
        {
            this.uuid = uuid;
        }

        public string getUUID()
        {
            return uuid;
        }

        /// <summary>
        /// Objects of different runtime types are never equal. If the UUID values differ, the
        /// comparison falls back to object reference equality.
        /// </summary>
        public override bool Equals(Object obj)
        {

            if (obj == null || GetType() != obj.GetType())
            {
                return false;

            }
            else
            {

                CFDIRelacionado cfdiRelacionado = obj as CFDIRelacionado;
                if (cfdiRelacionado != null)
                {

                    // Both sides' uuidRelacionado are read without a null check, so if either one
                    // is null this line throws NullReferenceException.
                    if (this.uuidRelacionado.getValor() == cfdiRelacionado.uuidRelacionado.getValor())
                    {
                        return true;
                    }
                    

                }

                return base.Equals(obj);

            }
        }

        /// <summary>
        /// A null UUID gives 0. Otherwise the hash comes from the same value that Equals compares,
        /// so objects that compare equal get the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return this.uuidRelacionado == null ? 0 : this.uuidRelacionado.getValor().GetHashCode();
        }
    }
}
