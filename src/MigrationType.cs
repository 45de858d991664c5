/*
 * Abstract base for migration kinds; it keeps the DominoExchangeMediator handed to its constructor
 * for subclasses.
 */
using Microsoft.Win32;

namespace PrinoVex.MailMigration
{
    abstract class MigrationType

    {
        protected DominoExchangeMediator m_objMediator;
        
        public MigrationType() { }

        public MigrationType(DominoExchangeMediator p_objMediator)
        {
            m_objMediator = p_objMediator;
        }
    }
}
