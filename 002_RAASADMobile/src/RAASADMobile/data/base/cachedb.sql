-- Schema of data\base\cachedb.sdf (ModuleConnect selector 0, CACHE_DESKTOP): the patients, the copies of the
-- device's info_aparelho/status/config/container tables, the SGAS look-ups and the SIGTAP tables that the
-- import keeps (DBHelper.realizaTransferenciaDados). Dates are text in the form yyyyMMdd HH:mm:ss.

CREATE TABLE info_paciente (cns TEXT, nome TEXT, data_nascimento TEXT, nacionalidade TEXT, raca_cor TEXT, etnia TEXT,
    nome_mae TEXT, nome_responsavel TEXT, municipio_residencia TEXT, uf TEXT, cd_ibge_municipio TEXT, cep TEXT, endereco TEXT,
    complemento TEXT, tel_celular TEXT, tel_contato TEXT, sexo TEXT, nu_prontuario TEXT, cnes TEXT, id_equipe TEXT, dh_atualizacao TEXT);

CREATE TABLE info_aparelho (cnes TEXT, competencia TEXT, estabelecimento TEXT, tipo_equipe TEXT, subtipo_equipe TEXT, equipe TEXT,
    co_equipe TEXT, serial TEXT, cod_ibge TEXT, municipio TEXT, uf TEXT);

CREATE TABLE status (id_status INTEGER, dt_sinc TEXT, qtd_questionarios INTEGER);

CREATE TABLE config (dh_ultima_atualizacao TEXT, frequencia_atualizacao INTEGER, dh_atualizacao_container TEXT);

CREATE TABLE container (id INTEGER PRIMARY KEY AUTOINCREMENT, titulo TEXT, obrigatorio INTEGER, tipo INTEGER, descricao TEXT, ordem INTEGER,
    repetivel INTEGER, container_id INTEGER, estrutura TEXT, hidden INTEGER);

CREATE TABLE sgas_nacionalidade (co_nacionalidade TEXT, ds_nacionalidade TEXT);

CREATE TABLE sgas_tribo_indigena (co_tribo_indigena TEXT, no_tribo_indigena TEXT);

-- An excerpt of the national health records' nationality table and of its table of indigenous ethnicities,
-- shipped with the program: nothing imports them (the patient form lists them, the export turns a name into its code).
INSERT INTO sgas_nacionalidade (co_nacionalidade, ds_nacionalidade) VALUES ('010', 'BRASILEIRO'), ('020', 'NATURALIZADO BRASILEIRO'),
    ('021', 'ARGENTINO'), ('022', 'BOLIVIANO'), ('023', 'CHILENO'), ('024', 'PARAGUAIO'), ('025', 'URUGUAIO');
INSERT INTO sgas_tribo_indigena (co_tribo_indigena, no_tribo_indigena) VALUES ('0001', 'ACONA'), ('0002', 'AIKANA'), ('0003', 'AJURU'),
    ('0004', 'AKUNSU'), ('0005', 'AMANAYE');

CREATE TABLE sigtap_cid (co_cid TEXT, no_cid TEXT, tp_agravo TEXT, tp_sexo TEXT);

CREATE TABLE sigtap_ocupacao (co_ocupacao TEXT, no_ocupacao TEXT);

CREATE TABLE sigtap_procedimento (co_procedimento TEXT, no_procedimento TEXT, tp_complexidade TEXT, tp_sexo TEXT,
    qt_maxima_execucao TEXT, qt_dias_permanencia TEXT, qt_pontos TEXT, vl_idade_minima TEXT, vl_idade_maxima TEXT,
    vl_sh TEXT, vl_sa TEXT, vl_sp TEXT, co_financiamento TEXT, co_rubrica TEXT, dt_competencia TEXT);

-- The procedures that the field program's procedure look-up finds by name (the import keeps only those of registro 08).
CREATE VIEW sigtap_procedimento_raasad AS SELECT co_procedimento, MAX(no_procedimento) AS no_procedimento FROM sigtap_procedimento
    GROUP BY co_procedimento;

CREATE TABLE sigtap_procedimento_cid (co_procedimento TEXT, co_cid TEXT, st_principal TEXT, dt_competencia TEXT);

CREATE TABLE sigtap_procedimento_ocupacao (co_procedimento TEXT, co_ocupacao TEXT, dt_competencia TEXT);

CREATE TABLE sigtap_procedimento_registro (co_procedimento TEXT, co_registro TEXT, dt_competencia TEXT);

CREATE TABLE sigtap_procedimento_servico (co_procedimento TEXT, co_servico TEXT, co_classificacao TEXT, dt_competencia TEXT);

CREATE TABLE sigtap_servico (co_servico TEXT, no_servico TEXT, dt_competencia TEXT);

CREATE TABLE sigtap_servico_classificacao (co_servico TEXT, co_classificacao TEXT, no_classificacao TEXT, dt_competencia TEXT);

-- The questionnaire that recarregarContaineresFormularios sends to the device (its estrutura is the resource xml_container).
INSERT INTO container (id, titulo, obrigatorio, tipo, descricao, ordem, repetivel, container_id, estrutura, hidden) VALUES (1, 'RAAS-AD', 1, 0, '', 1, 0, 0, NULL, 0);
