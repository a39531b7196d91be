namespace RAASADMobile.data.@base {
    
    
    public partial class Copy_of_cachedbDataSet : global::System.Data.DataSet {
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class SIGTAP_PROCEDIMENTO_CIDRow : global::System.Data.DataRow {
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setco_procedimentoNull() {
                this[this.tableSIGTAP_PROCEDIMENTO_CID.co_procedimentoColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isco_cidNull() {
                return this.IsNull(this.tableSIGTAP_PROCEDIMENTO_CID.co_cidColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setco_cidNull() {
                this[this.tableSIGTAP_PROCEDIMENTO_CID.co_cidColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isst_principalNull() {
                return this.IsNull(this.tableSIGTAP_PROCEDIMENTO_CID.st_principalColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setst_principalNull() {
                this[this.tableSIGTAP_PROCEDIMENTO_CID.st_principalColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdt_competenciaNull() {
                return this.IsNull(this.tableSIGTAP_PROCEDIMENTO_CID.dt_competenciaColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdt_competenciaNull() {
                this[this.tableSIGTAP_PROCEDIMENTO_CID.dt_competenciaColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SIGTAP_PROCEDIMENTO_OCUPACAORow : global::System.Data.DataRow {
            
            private SIGTAP_PROCEDIMENTO_OCUPACAODataTable tableSIGTAP_PROCEDIMENTO_OCUPACAO;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SIGTAP_PROCEDIMENTO_OCUPACAORow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableSIGTAP_PROCEDIMENTO_OCUPACAO = ((SIGTAP_PROCEDIMENTO_OCUPACAODataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string co_procedimento {
                get {
                    try {
                        return ((string)(this[this.tableSIGTAP_PROCEDIMENTO_OCUPACAO.co_procedimentoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'co_procedimento\' in table \'SIGTAP_PROCEDIMENTO_OCUPACAO\' is DBNull." +
                                "", e);
                    }
                }
                set {
                    this[this.tableSIGTAP_PROCEDIMENTO_OCUPACAO.co_procedimentoColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string co_ocupacao {
                get {
                    try {
                        return ((string)(this[this.tableSIGTAP_PROCEDIMENTO_OCUPACAO.co_ocupacaoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'co_ocupacao\' in table \'SIGTAP_PROCEDIMENTO_OCUPACAO\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSIGTAP_PROCEDIMENTO_OCUPACAO.co_ocupacaoColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string dt_competencia {
                get {
                    try {
                        return ((string)(this[this.tableSIGTAP_PROCEDIMENTO_OCUPACAO.dt_competenciaColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'dt_competencia\' in table \'SIGTAP_PROCEDIMENTO_OCUPACAO\' is DBNul" +
                                "l.", e);
                    }
                }
                set {
                    this[this.tableSIGTAP_PROCEDIMENTO_OCUPACAO.dt_competenciaColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isco_procedimentoNull() {
                return this.IsNull(this.tableSIGTAP_PROCEDIMENTO_OCUPACAO.co_procedimentoColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setco_procedimentoNull() {
                this[this.tableSIGTAP_PROCEDIMENTO_OCUPACAO.co_procedimentoColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isco_ocupacaoNull() {
                return this.IsNull(this.tableSIGTAP_PROCEDIMENTO_OCUPACAO.co_ocupacaoColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setco_ocupacaoNull() {
                this[this.tableSIGTAP_PROCEDIMENTO_OCUPACAO.co_ocupacaoColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdt_competenciaNull() {
                return this.IsNull(this.tableSIGTAP_PROCEDIMENTO_OCUPACAO.dt_competenciaColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdt_competenciaNull() {
                this[this.tableSIGTAP_PROCEDIMENTO_OCUPACAO.dt_competenciaColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SIGTAP_PROCEDIMENTO_SERVICORow : global::System.Data.DataRow {
            
            private SIGTAP_PROCEDIMENTO_SERVICODataTable tableSIGTAP_PROCEDIMENTO_SERVICO;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SIGTAP_PROCEDIMENTO_SERVICORow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableSIGTAP_PROCEDIMENTO_SERVICO = ((SIGTAP_PROCEDIMENTO_SERVICODataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string co_procedimento {
                get {
                    try {
                        return ((string)(this[this.tableSIGTAP_PROCEDIMENTO_SERVICO.co_procedimentoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'co_procedimento\' in table \'SIGTAP_PROCEDIMENTO_SERVICO\' is DBNull." +
                                "", e);
                    }
                }
                set {
                    this[this.tableSIGTAP_PROCEDIMENTO_SERVICO.co_procedimentoColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long co_servico {
                get {
                    try {
                        return ((long)(this[this.tableSIGTAP_PROCEDIMENTO_SERVICO.co_servicoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'co_servico\' in table \'SIGTAP_PROCEDIMENTO_SERVICO\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSIGTAP_PROCEDIMENTO_SERVICO.co_servicoColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string co_classificacao {
                get {
                    try {
                        return ((string)(this[this.tableSIGTAP_PROCEDIMENTO_SERVICO.co_classificacaoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'co_classificacao\' in table \'SIGTAP_PROCEDIMENTO_SERVICO\' is DB" +
                                "Null.", e);
                    }
                }
                set {
                    this[this.tableSIGTAP_PROCEDIMENTO_SERVICO.co_classificacaoColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string dt_competencia {
                get {
                    try {
                        return ((string)(this[this.tableSIGTAP_PROCEDIMENTO_SERVICO.dt_competenciaColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'dt_competencia\' in table \'SIGTAP_PROCEDIMENTO_SERVICO\' is DB" +
                                "Null.", e);
                    }
                }
                set {
                    this[this.tableSIGTAP_PROCEDIMENTO_SERVICO.dt_competenciaColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isco_procedimentoNull() {
                return this.IsNull(this.tableSIGTAP_PROCEDIMENTO_SERVICO.co_procedimentoColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setco_procedimentoNull() {
                this[this.tableSIGTAP_PROCEDIMENTO_SERVICO.co_procedimentoColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isco_servicoNull() {
                return this.IsNull(this.tableSIGTAP_PROCEDIMENTO_SERVICO.co_servicoColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setco_servicoNull() {
                this[this.tableSIGTAP_PROCEDIMENTO_SERVICO.co_servicoColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isco_classificacaoNull() {
                return this.IsNull(this.tableSIGTAP_PROCEDIMENTO_SERVICO.co_classificacaoColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setco_classificacaoNull() {
                this[this.tableSIGTAP_PROCEDIMENTO_SERVICO.co_classificacaoColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdt_competenciaNull() {
                return this.IsNull(this.tableSIGTAP_PROCEDIMENTO_SERVICO.dt_competenciaColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdt_competenciaNull() {
                this[this.tableSIGTAP_PROCEDIMENTO_SERVICO.dt_competenciaColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SIGTAP_PROCEDIMENTO_RAASADRow : global::System.Data.DataRow {
            
            private SIGTAP_PROCEDIMENTO_RAASADDataTable tableSIGTAP_PROCEDIMENTO_RAASAD;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SIGTAP_PROCEDIMENTO_RAASADRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableSIGTAP_PROCEDIMENTO_RAASAD = ((SIGTAP_PROCEDIMENTO_RAASADDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string co_procedimento {
                get {
                    try {
                        return ((string)(this[this.tableSIGTAP_PROCEDIMENTO_RAASAD.co_procedimentoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'co_procedimento\' in table \'SIGTAP_PROCEDIMENTO_RAASAD\' is DBNull." +
                                "", e);
                    }
                }
                set {
                    this[this.tableSIGTAP_PROCEDIMENTO_RAASAD.co_procedimentoColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string no_procedimento {
                get {
                    try {
                        return ((string)(this[this.tableSIGTAP_PROCEDIMENTO_RAASAD.no_procedimentoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'no_procedimento\' in table \'SIGTAP_PROCEDIMENTO_RAASAD\' is DBNul" +
                                "l.", e);
                    }
                }
                set {
                    this[this.tableSIGTAP_PROCEDIMENTO_RAASAD.no_procedimentoColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isco_procedimentoNull() {
                return this.IsNull(this.tableSIGTAP_PROCEDIMENTO_RAASAD.co_procedimentoColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setco_procedimentoNull() {
                this[this.tableSIGTAP_PROCEDIMENTO_RAASAD.co_procedimentoColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isno_procedimentoNull() {
                return this.IsNull(this.tableSIGTAP_PROCEDIMENTO_RAASAD.no_procedimentoColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setno_procedimentoNull() {
                this[this.tableSIGTAP_PROCEDIMENTO_RAASAD.no_procedimentoColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SIGTAP_PROCEDIMENTO_REGISTRORow : global::System.Data.DataRow {
            
            private SIGTAP_PROCEDIMENTO_REGISTRODataTable tableSIGTAP_PROCEDIMENTO_REGISTRO;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SIGTAP_PROCEDIMENTO_REGISTRORow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableSIGTAP_PROCEDIMENTO_REGISTRO = ((SIGTAP_PROCEDIMENTO_REGISTRODataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string co_procedimento {
                get {
                    try {
                        return ((string)(this[this.tableSIGTAP_PROCEDIMENTO_REGISTRO.co_procedimentoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'co_procedimento\' in table \'SIGTAP_PROCEDIMENTO_REGISTRO\' is DBNull." +
                                "", e);
                    }
                }
                set {
                    this[this.tableSIGTAP_PROCEDIMENTO_REGISTRO.co_procedimentoColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string co_registro {
                get {
                    try {
                        return ((string)(this[this.tableSIGTAP_PROCEDIMENTO_REGISTRO.co_registroColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'co_registro\' in table \'SIGTAP_PROCEDIMENTO_REGISTRO\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSIGTAP_PROCEDIMENTO_REGISTRO.co_registroColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string dt_competencia {
                get {
                    try {
                        return ((string)(this[this.tableSIGTAP_PROCEDIMENTO_REGISTRO.dt_competenciaColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'dt_competencia\' in table \'SIGTAP_PROCEDIMENTO_REGISTRO\' is DBNul" +
                                "l.", e);
                    }
                }
                set {
                    this[this.tableSIGTAP_PROCEDIMENTO_REGISTRO.dt_competenciaColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isco_procedimentoNull() {
                return this.IsNull(this.tableSIGTAP_PROCEDIMENTO_REGISTRO.co_procedimentoColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setco_procedimentoNull() {
                this[this.tableSIGTAP_PROCEDIMENTO_REGISTRO.co_procedimentoColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isco_registroNull() {
                return this.IsNull(this.tableSIGTAP_PROCEDIMENTO_REGISTRO.co_registroColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setco_registroNull() {
                this[this.tableSIGTAP_PROCEDIMENTO_REGISTRO.co_registroColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdt_competenciaNull() {
                return this.IsNull(this.tableSIGTAP_PROCEDIMENTO_REGISTRO.dt_competenciaColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdt_competenciaNull() {
                this[this.tableSIGTAP_PROCEDIMENTO_REGISTRO.dt_competenciaColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SIGTAP_SERVICORow : global::System.Data.DataRow {
            
            private SIGTAP_SERVICODataTable tableSIGTAP_SERVICO;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SIGTAP_SERVICORow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableSIGTAP_SERVICO = ((SIGTAP_SERVICODataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long co_servico {
                get {
                    return ((long)(this[this.tableSIGTAP_SERVICO.co_servicoColumn]));
                }
                set {
                    this[this.tableSIGTAP_SERVICO.co_servicoColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string no_servico {
                get {
                    try {
                        return ((string)(this[this.tableSIGTAP_SERVICO.no_servicoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'no_servico\' in table \'SIGTAP_SERVICO\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSIGTAP_SERVICO.no_servicoColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string dt_competencia {
                get {
                    try {
                        return ((string)(this[this.tableSIGTAP_SERVICO.dt_competenciaColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'dt_competencia\' in table \'SIGTAP_SERVICO\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSIGTAP_SERVICO.dt_competenciaColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isno_servicoNull() {
                return this.IsNull(this.tableSIGTAP_SERVICO.no_servicoColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setno_servicoNull() {
                this[this.tableSIGTAP_SERVICO.no_servicoColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdt_competenciaNull() {
                return this.IsNull(this.tableSIGTAP_SERVICO.dt_competenciaColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdt_competenciaNull() {
                this[this.tableSIGTAP_SERVICO.dt_competenciaColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SIGTAP_SERVICO_CLASSIFICACAORow : global::System.Data.DataRow {
            
            private SIGTAP_SERVICO_CLASSIFICACAODataTable tableSIGTAP_SERVICO_CLASSIFICACAO;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SIGTAP_SERVICO_CLASSIFICACAORow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableSIGTAP_SERVICO_CLASSIFICACAO = ((SIGTAP_SERVICO_CLASSIFICACAODataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long co_servico {
                get {
                    try {
                        return ((long)(this[this.tableSIGTAP_SERVICO_CLASSIFICACAO.co_servicoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'co_servico\' in table \'SIGTAP_SERVICO_CLASSIFICACAO\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSIGTAP_SERVICO_CLASSIFICACAO.co_servicoColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string co_classificacao {
                get {
                    try {
                        return ((string)(this[this.tableSIGTAP_SERVICO_CLASSIFICACAO.co_classificacaoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'co_classificacao\' in table \'SIGTAP_SERVICO_CLASSIFICACAO\' is DB" +
                                "Null.", e);
                    }
                }
                set {
                    this[this.tableSIGTAP_SERVICO_CLASSIFICACAO.co_classificacaoColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string dt_competencia {
                get {
                    try {
                        return ((string)(this[this.tableSIGTAP_SERVICO_CLASSIFICACAO.dt_competenciaColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'dt_competencia\' in table \'SIGTAP_SERVICO_CLASSIFICACAO\' is DB" +
                                "Null.", e);
                    }
                }
                set {
                    this[this.tableSIGTAP_SERVICO_CLASSIFICACAO.dt_competenciaColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isco_servicoNull() {
                return this.IsNull(this.tableSIGTAP_SERVICO_CLASSIFICACAO.co_servicoColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setco_servicoNull() {
                this[this.tableSIGTAP_SERVICO_CLASSIFICACAO.co_servicoColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isco_classificacaoNull() {
                return this.IsNull(this.tableSIGTAP_SERVICO_CLASSIFICACAO.co_classificacaoColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setco_classificacaoNull() {
                this[this.tableSIGTAP_SERVICO_CLASSIFICACAO.co_classificacaoColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdt_competenciaNull() {
                return this.IsNull(this.tableSIGTAP_SERVICO_CLASSIFICACAO.dt_competenciaColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdt_competenciaNull() {
                this[this.tableSIGTAP_SERVICO_CLASSIFICACAO.dt_competenciaColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SIGTAP_PROCEDIMENTO_CIDRowChangeEvent : global::System.EventArgs {
            
            private SIGTAP_PROCEDIMENTO_CIDRow eventRow;

            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SIGTAP_PROCEDIMENTO_CIDRowChangeEvent(SIGTAP_PROCEDIMENTO_CIDRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SIGTAP_PROCEDIMENTO_CIDRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SIGTAP_PROCEDIMENTO_OCUPACAORowChangeEvent : global::System.EventArgs {
            
            private SIGTAP_PROCEDIMENTO_OCUPACAORow eventRow;

            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SIGTAP_PROCEDIMENTO_OCUPACAORowChangeEvent(SIGTAP_PROCEDIMENTO_OCUPACAORow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SIGTAP_PROCEDIMENTO_OCUPACAORow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SIGTAP_PROCEDIMENTORowChangeEvent : global::System.EventArgs {
            
            private SIGTAP_PROCEDIMENTORow eventRow;

            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SIGTAP_PROCEDIMENTORowChangeEvent(SIGTAP_PROCEDIMENTORow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SIGTAP_PROCEDIMENTORow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SIGTAP_OCUPACAORowChangeEvent : global::System.EventArgs {
            
            private SIGTAP_OCUPACAORow eventRow;

            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SIGTAP_OCUPACAORowChangeEvent(SIGTAP_OCUPACAORow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SIGTAP_OCUPACAORow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SIGTAP_CIDRowChangeEvent : global::System.EventArgs {
            
            private SIGTAP_CIDRow eventRow;

            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SIGTAP_CIDRowChangeEvent(SIGTAP_CIDRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SIGTAP_CIDRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SGAS_TRIBO_INDIGENARowChangeEvent : global::System.EventArgs {
            
            private SGAS_TRIBO_INDIGENARow eventRow;

            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SGAS_TRIBO_INDIGENARowChangeEvent(SGAS_TRIBO_INDIGENARow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SGAS_TRIBO_INDIGENARow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SGAS_NACIONALIDADERowChangeEvent : global::System.EventArgs {
            
            private SGAS_NACIONALIDADERow eventRow;

            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SGAS_NACIONALIDADERowChangeEvent(SGAS_NACIONALIDADERow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SGAS_NACIONALIDADERow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
    }
}

#pragma warning restore 1591
