/*
 * Describes an owner as a CPNameable with two identifier strings, Cpf and Cnpj, a CPAddress and an
 * entity type, and writes them after the base fields in a binary stream. Writing always uses save
 * version 2. Reading accepts older layouts by checking Version and a save-version byte, so
 * SerializeIn and SerializeOut must change together.
 */
using System;
using System.IO;
using TortaTix.Georeferencing;
using SysaNix;

namespace TortaTix.GeoReferencing
{
    public class CPOwner : CPNameable
    {
        public string Cpf { get; set; }

        public string Cnpj { get; set; }

        public CPAddress Address { get; set; }

        public TypeOfEntity EntityType { get; set; }

        public CPOwner(): base(ObjectType.Undefined)
        {
            Address = new CPAddress();
            Cpf = Cnpj = "";
            EntityType = TypeOfEntity.Individual;
        }

        public CPOwner(CPOwner owner) : base(owner.Name, owner.Description)
        {
            // Builds a new CPAddress from the source address instead of sharing the source's
            // Address object.
            Address = new CPAddress(owner.Address);

            Cpf = owner.Cpf;
            Cnpj = owner.Cnpj;
            EntityType = owner.EntityType;
        }

        
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            byte bSaveVersion = 1;

            // A stream whose Version is below 100 has no save-version byte and is read as version
            // 1, so EntityType keeps its current value.
            if (Version >= 100)
                bSaveVersion = binStream.ReadByte();

            if (bSaveVersion >= 1)
            {
                Cpf = binStream.ReadString();
                Cnpj = binStream.ReadString();
                Address.SerializeIn(binStream);

                if (bSaveVersion >= 2)
                {
                    EntityType = (TypeOfEntity)binStream.ReadInt32();
                }
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            // Version is set to 100 before the base writes, to match the Version >= 100 test that
            // tells SerializeIn a save-version byte follows.
            Version = 100;
            base.SerializeOut(binStream);

            byte bSaveVersion = 2;

            binStream.Write(bSaveVersion);
            binStream.Write(Cpf);
            binStream.Write(Cnpj);
            Address.SerializeOut(binStream);

            // The entity type is written as an Int32, which the version-2 branch of SerializeIn
            // reads back.
            binStream.Write((Int32)EntityType);

        }

        
    }
}
