-- Schema of data\base\cachedb_sigtap.sdf (ModuleConnect selector 4, CACHE_SIGTAP): the SIGTAP tables as the
-- import's loader threads cut them from the SIGTAP text files (DBHelper.insertValor*), before
-- DBHelper.realizaTransferenciaDados copies the rows it keeps into cachedb.sdf. Every field is kept as the text
-- that the loaders cut from the file.

CREATE TABLE sigtap_cid (co_cid TEXT, no_cid TEXT, tp_agravo TEXT, tp_sexo TEXT);

CREATE TABLE sigtap_ocupacao (co_ocupacao TEXT, no_ocupacao TEXT);

CREATE TABLE sigtap_procedimento (co_procedimento TEXT, no_procedimento TEXT, tp_complexidade TEXT, tp_sexo TEXT,
    qt_maxima_execucao TEXT, qt_dias_permanencia TEXT, qt_pontos TEXT, vl_idade_minima TEXT, vl_idade_maxima TEXT,
    vl_sh TEXT, vl_sa TEXT, vl_sp TEXT, co_financiamento TEXT, co_rubrica TEXT, dt_competencia TEXT);

CREATE TABLE sigtap_procedimento_cid (co_procedimento TEXT, co_cid TEXT, st_principal TEXT, dt_competencia TEXT);

CREATE TABLE sigtap_procedimento_ocupacao (co_procedimento TEXT, co_ocupacao TEXT, dt_competencia TEXT);

CREATE TABLE sigtap_procedimento_registro (co_procedimento TEXT, co_registro TEXT, dt_competencia TEXT);

CREATE TABLE sigtap_procedimento_servico (co_procedimento TEXT, co_servico TEXT, co_classificacao TEXT, dt_competencia TEXT);

CREATE TABLE sigtap_servico (co_servico TEXT, no_servico TEXT, dt_competencia TEXT);

CREATE TABLE sigtap_servico_classificacao (co_servico TEXT, co_classificacao TEXT, no_classificacao TEXT, dt_competencia TEXT);
