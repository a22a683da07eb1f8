public delegate void ItemCallback(EncryptionJobBase sender, ItemDetails args);
